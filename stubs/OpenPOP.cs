// Stand-in for the OpenPOP POP3 client (OpenPOP.POP3.POPClient), which is not to be had: the
// members the e-mail route check and SICore.CheckPOP3 call, handing the protocol work on to
// MailKit's POP3 client. Message numbers count from 1, as in POP3.
using System.IO;
using MailKit.Net.Pop3;

namespace OpenPOP.POP3
{
    /// <summary>
    /// How Authenticate logs in; TRYBOTH lets the server's offer decide (APOP, SASL or USER/PASS).
    /// </summary>
    public enum AuthenticationMethod
    {
        TRYBOTH
    }

    /// <summary>
    /// A POP3 session: connect, log in, count, read and delete messages, disconnect.
    /// </summary>
    public class POPClient
    {
        private readonly Pop3Client client = new Pop3Client();

        /// <summary>
        /// Time in milliseconds a read from the server may take.
        /// </summary>
        public int ReceiveTimeOut
        {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        public void Connect(string host, int port, bool useSsl)
        {
            client.Connect(host, port, useSsl);
        }

        public void Authenticate(string username, string password)
        {
            client.Authenticate(username, password);
        }

        public void Authenticate(string username, string password, AuthenticationMethod method)
        {
            client.Authenticate(username, password);
        }

        public int GetMessageCount()
        {
            return client.Count;
        }

        /// <summary>
        /// A message by its number; with headersOnly only its header is read (TOP n 0).
        /// </summary>
        public OpenPOP.MIMEParser.Message GetMessage(int number, bool headersOnly)
        {
            using (Stream stream = client.GetStream(number - 1, headersOnly))
            using (StreamReader reader = new StreamReader(stream))
            {
                return new OpenPOP.MIMEParser.Message(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Marks a message deleted; the server removes it when the session ends (Disconnect).
        /// </summary>
        public void DeleteMessage(int number)
        {
            client.DeleteMessage(number - 1);
        }

        public void Disconnect()
        {
            client.Disconnect(true);
        }
    }
}

namespace OpenPOP.MIMEParser
{
    /// <summary>
    /// A message as read from the server.
    /// </summary>
    public class Message
    {
        public Message(string raw)
        {
            int end = raw.IndexOf("\r\n\r\n");
            RawHeader = end < 0 ? raw : raw.Substring(0, end);
        }

        /// <summary>
        /// The header lines of the message as the server sent them.
        /// </summary>
        public string RawHeader { get; private set; }
    }
}
