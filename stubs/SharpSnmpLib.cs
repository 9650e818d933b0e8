// Stand-in for the SNMP library Lextm.SharpSnmpLib, which is not to be had: the members the SNMP
// check calls. Messenger.Get sends an SNMP v1 GetRequest over UDP and reads the GetResponse
// (BER encoding of RFC 1157).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// Messenger.Get turns the object identifiers, a random request id and the community into one
    /// SNMP v1 GetRequest, sends it once over UDP and waits for a GetResponse with that id,
    /// skipping replies that carry another id. Each returned value becomes an SnmpValue that holds
    /// only its text, where the library gives typed value classes.
    /// </summary>
    public enum VersionCode
    {
        /// <summary>
        /// Only version 1 is defined here, unlike the library, which also offers V2 and V3.
        /// </summary>
        V1 = 0
    }

    /// <summary>
    /// A value of a variable.
    /// </summary>
    public interface ISnmpData
    {
    }

    /// <summary>
    /// A value the agent sent, as text: numbers in decimal, strings as they are, object
    /// identifiers and addresses dotted.
    /// </summary>
    public sealed class SnmpValue : ISnmpData
    {
        private readonly string text;

        internal SnmpValue(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class OctetString : ISnmpData
    {
        private readonly string text;

        public OctetString(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class ObjectIdentifier : ISnmpData
    {
        private readonly string text;

        public ObjectIdentifier(string text)
        {
            this.text = text.Trim().TrimStart('.');
        }

        public override string ToString()
        {
            return text;
        }

        internal byte[] ToBytes()
        {
            string[] parts = text.Split('.');
            List<byte> bytes = new List<byte>();
            bytes.Add((byte)(Convert.ToInt32(parts[0]) * 40 + Convert.ToInt32(parts[1])));
            for (int i = 2; i < parts.Length; i++)
            {
                uint value = Convert.ToUInt32(parts[i]);
                List<byte> arc = new List<byte>();
                arc.Insert(0, (byte)(value & 0x7F));
                while ((value >>= 7) > 0)
                    arc.Insert(0, (byte)(0x80 | (value & 0x7F)));
                bytes.AddRange(arc);
            }
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// An object identifier with its value (empty in a request).
    /// </summary>
    public sealed class Variable
    {
        public Variable(ObjectIdentifier id)
        {
            Id = id;
        }

        internal Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }

        public ISnmpData Data { get; private set; }
    }
}

namespace Lextm.SharpSnmpLib.Messaging
{
    /// <summary>
    /// SNMP requests to an agent.
    /// </summary>
    public static class Messenger
    {
        /// <summary>
        /// Reads the variables from the agent; throws when it does not answer in time (ms) or
        /// answers with an error status.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            int requestId = new Random().Next(1, int.MaxValue);
            List<byte> bindings = new List<byte>();
            foreach (Variable variable in variables)
                bindings.AddRange(Tlv(0x30, Concat(Tlv(0x06, variable.Id.ToBytes()), Tlv(0x05, new byte[0]))));
            byte[] pdu = Tlv(0xA0, Concat(Integer(requestId), Integer(0), Integer(0), Tlv(0x30, bindings.ToArray())));
            byte[] message = Tlv(0x30, Concat(Integer((int)version), Tlv(0x04, Encoding.UTF8.GetBytes(community.ToString())), pdu));

            using (UdpClient udp = new UdpClient(endpoint.AddressFamily))
            {
                udp.Client.ReceiveTimeout = timeout;
                udp.Send(message, message.Length, endpoint);
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] reply;
                    try
                    {
                        reply = udp.Receive(ref from);
                    }
                    catch (SocketException ex)
                    {
                        throw new TimeoutException("No answer from " + endpoint + " within " + timeout + " ms", ex);
                    }
                    int pos = 0;
                    byte[] body = Read(reply, ref pos, 0x30);
                    pos = 0;
                    Read(body, ref pos, 0x02);
                    Read(body, ref pos, 0x04);
                    byte[] response = Read(body, ref pos, 0xA2);
                    pos = 0;
                    if (ToInt(Read(response, ref pos, 0x02)) != requestId)
                        continue;
                    long status = ToInt(Read(response, ref pos, 0x02));
                    Read(response, ref pos, 0x02);
                    if (status != 0)
                        throw new InvalidDataException("The agent answered with error status " + status);
                    byte[] list = Read(response, ref pos, 0x30);
                    List<Variable> result = new List<Variable>();
                    pos = 0;
                    while (pos < list.Length)
                    {
                        byte[] binding = Read(list, ref pos, 0x30);
                        int p = 0;
                        ObjectIdentifier id = new ObjectIdentifier(OidToString(Read(binding, ref p, 0x06)));
                        byte type = binding[p];
                        result.Add(new Variable(id, new Lextm.SharpSnmpLib.SnmpValue(ValueToString(type, Read(binding, ref p, type)))));
                    }
                    return result;
                }
            }
        }

        private static string ValueToString(byte type, byte[] value)
        {
            switch (type)
            {
                case 0x02:
                    return ToInt(value).ToString();
                case 0x41:
                case 0x42:
                case 0x43:
                case 0x46:
                    ulong number = 0;
                    foreach (byte b in value)
                        number = (number << 8) | b;
                    return number.ToString();
                case 0x06:
                    return OidToString(value);
                case 0x40:
                    return string.Join(".", Array.ConvertAll(value, b => b.ToString()));
                case 0x05:
                    return "Null";
                default:
                    return Encoding.UTF8.GetString(value);
            }
        }

        private static string OidToString(byte[] value)
        {
            StringBuilder text = new StringBuilder((value[0] / 40) + "." + (value[0] % 40));
            ulong arc = 0;
            for (int i = 1; i < value.Length; i++)
            {
                arc = (arc << 7) | (uint)(value[i] & 0x7F);
                if ((value[i] & 0x80) == 0)
                {
                    text.Append("." + arc);
                    arc = 0;
                }
            }
            return text.ToString();
        }

        private static long ToInt(byte[] value)
        {
            long number = (value.Length > 0 && (value[0] & 0x80) != 0) ? -1 : 0;
            foreach (byte b in value)
                number = (number << 8) | b;
            return number;
        }

        private static byte[] Integer(int value)
        {
            List<byte> bytes = new List<byte>(BitConverter.GetBytes(value));
            bytes.Reverse();
            while (bytes.Count > 1 && ((bytes[0] == 0 && (bytes[1] & 0x80) == 0) || (bytes[0] == 0xFF && (bytes[1] & 0x80) != 0)))
                bytes.RemoveAt(0);
            return Tlv(0x02, bytes.ToArray());
        }

        private static byte[] Tlv(byte type, byte[] value)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(type);
            if (value.Length < 0x80)
            {
                bytes.Add((byte)value.Length);
            }
            else
            {
                bytes.Add(0x82);
                bytes.Add((byte)(value.Length >> 8));
                bytes.Add((byte)value.Length);
            }
            bytes.AddRange(value);
            return bytes.ToArray();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> bytes = new List<byte>();
            foreach (byte[] part in parts)
                bytes.AddRange(part);
            return bytes.ToArray();
        }

        /// <summary>
        /// Reads the element at pos, which must be of the given type, and returns its value.
        /// </summary>
        private static byte[] Read(byte[] data, ref int pos, byte type)
        {
            if (data[pos] != type)
                throw new InvalidDataException("Unexpected element " + data[pos] + " in the SNMP answer");
            pos++;
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[pos++];
            }
            byte[] value = new byte[length];
            Array.Copy(data, pos, value, 0, length);
            pos += length;
            return value;
        }
    }
}
