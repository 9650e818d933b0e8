// Stand-in for the IMAP client of ActiveUp.Net.Mail (MailSystem.NET), which is not to be had:
// the members the e-mail route check and SICore.CheckIMAP call, handing the protocol work on to
// MailKit's IMAP client. Message numbers count from 1, as in IMAP.
using System.IO;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace ActiveUp.Net.Mail
{
    /// <summary>
    /// An IMAP4 session: connect (plain or SSL), log in, select a mailbox, disconnect.
    /// </summary>
    public class Imap4Client
    {
        private readonly ImapClient client = new ImapClient();

        /// <summary>
        /// Time in milliseconds a read from the server may take.
        /// </summary>
        public int ReceiveTimeout
        {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        public void Connect(string host, int port)
        {
            client.Connect(host, port, SecureSocketOptions.None);
        }

        public void ConnectSsl(string host, int port)
        {
            client.Connect(host, port, SecureSocketOptions.SslOnConnect);
        }

        public void Login(string username, string password)
        {
            client.Authenticate(username, password);
        }

        /// <summary>
        /// Opens a mailbox for reading and writing (SELECT).
        /// </summary>
        public Mailbox SelectMailbox(string name)
        {
            IMailFolder folder = client.GetFolder(name);
            folder.Open(FolderAccess.ReadWrite);
            return new Mailbox(folder);
        }

        public void Disconnect()
        {
            client.Disconnect(true);
        }
    }

    /// <summary>
    /// A selected mailbox.
    /// </summary>
    public class Mailbox
    {
        private readonly IMailFolder folder;

        internal Mailbox(IMailFolder folder)
        {
            this.folder = folder;
            Fetch = new Fetch(folder);
        }

        public int MessageCount
        {
            get { return folder.Count; }
        }

        public Fetch Fetch { get; private set; }

        /// <summary>
        /// Flags a message deleted; with expunge it is removed at once.
        /// </summary>
        public void DeleteMessage(int number, bool expunge)
        {
            folder.AddFlags(number - 1, MessageFlags.Deleted, true);
            if (expunge)
                folder.Expunge();
        }
    }

    /// <summary>
    /// Reads messages of a selected mailbox.
    /// </summary>
    public class Fetch
    {
        private readonly IMailFolder folder;

        internal Fetch(IMailFolder folder)
        {
            this.folder = folder;
        }

        public MimeMessage MessageObject(int number)
        {
            return folder.GetMessage(number - 1);
        }

        /// <summary>
        /// The header of a message as the server sends it (BODY[HEADER]).
        /// </summary>
        public string HeaderString(int number)
        {
            using (Stream stream = folder.GetStream(number - 1, "HEADER"))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
