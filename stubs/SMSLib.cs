// Device stand-in for the GSM modem path: SMSLib for .NET (org.smslib) and the Comm2IP serial
// to TCP bridge. There is no modem here, so the stand-in keeps only what the suite calls: the
// gateway answers with its own name, and every message sent through the service is appended to
// gsm-modem-outbox.txt in the temp folder, where a try or a test can read it.
using System;
using System.Collections.Generic;
using System.IO;

namespace org.smslib
{
    public class OutboundMessage
    {
        public OutboundMessage(string recipient, string text)
        {
            Recipient = recipient;
            Text = text;
        }

        public string Recipient { get; }

        public string Text { get; }
    }

    public abstract class AGateway
    {
        public enum Protocols { PDU, TEXT }

        protected AGateway(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public void setProtocol(Protocols protocol) { }

        public void setInbound(bool inbound) { }

        public void setOutbound(bool outbound) { }
    }

    public class Service
    {
        private static readonly object OutboxLock = new object();
        private readonly List<AGateway> m_Gateways = new List<AGateway>();
        private bool m_Started;

        public Service(string name) { }

        public static string OutboxFile
        {
            get { return Path.Combine(Path.GetTempPath(), "gsm-modem-outbox.txt"); }
        }

        public void addGateway(AGateway gateway)
        {
            m_Gateways.Add(gateway);
        }

        public void startService()
        {
            if (m_Gateways.Count == 0)
                throw new InvalidOperationException("No gateway is registered.");
            m_Started = true;
        }

        public void stopService()
        {
            m_Started = false;
        }

        public bool sendMessage(OutboundMessage msg)
        {
            if (!m_Started)
                throw new InvalidOperationException("The service is not started.");
            if (string.IsNullOrEmpty(msg.Recipient))
                return false;
            lock (OutboxLock)
            {
                File.AppendAllText(OutboxFile, m_Gateways[0].Id + "\t" + msg.Recipient + "\t" +
                    msg.Text.Replace("\r", "").Replace("\n", " ") + Environment.NewLine);
            }
            return true;
        }
    }
}

namespace org.smslib.modem
{
    public class ModemGateway : AGateway
    {
        public enum IPProtocols { TEXT, BINARY }

        protected ModemGateway(string id) : base(id) { }

        public void setIpProtocol(IPProtocols protocol) { }

        public void setSimPin(string pin) { }

        public string getManufacturer()
        {
            return "GSM modem stand-in";
        }

        public string getModel()
        {
            return Id;
        }

        public int getSignalLevel()
        {
            return 100;
        }
    }

    public class IPModemGateway : ModemGateway
    {
        public IPModemGateway(string id, string host, int port, string manufacturer, string model) : base(id) { }
    }
}

namespace Comm2IP
{
    public class Comm2IP
    {
        public Comm2IP(byte[] ip, int port, string comPort, int baudRate) { }

        public void Run() { }

        public void Stop() { }
    }
}
