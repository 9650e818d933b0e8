/*
 * Holds a Resource and its detail object and can resolve ICQ recipients for it, but its send
 * methods do no sending and return true. GetRecipients maps each recipient ID to a user's ICQ
 * value and falls back to a group lookup when that value is empty, then joins the results and
 * splits them on commas.
 */
using System;

using System.Collections;

namespace ServerInspector
{
    //------------------------------------------------------------------------------------
    class ICQNotification : Notifications
    {
        /// <summary>
        /// Starts as an empty list in the constructor.
        /// </summary>
        public ArrayList ActionList;
        private object ResourceDetails;

        #region "Properties"
        /// <summary>
        /// Backing fields for the plain get/set properties below; the constructor leaves all of
        /// them null.
        /// </summary>
        private string _server;
        private string _ressourcename;
        private string _ressourcetype;
        private string _status;
        private string _parameters;

        public string Server
        {
            get
            {
                return this._server;
            }
            set
            {
                this._server = value;
            }
        }
        public string RessourceName
        {
            get
            {
                return this._ressourcename;
            }
            set
            {
                this._ressourcename = value;
            }
        }
        public string RessourceType
        {
            get
            {
                return this._ressourcetype;
            }
            set
            {
                this._ressourcetype = value;
            }
        }

        public string Parameters
        {
            get
            {
                return this._parameters;
            }
            set
            {
                this._parameters = value;
            }
        }

        public string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
        #endregion

        private string BodyText = string.Empty;

        /// <summary>
        /// public constructor
        /// </summary>
        /// <param name="ServiceRes"></param>
        /// <param name="Details"></param>
        public ICQNotification(Resource ServiceRes, object Details)
        {
            // MainObject provides the Recipients list that GetRecipients walks.
            this.MainObject = ServiceRes;
            this.ResourceDetails = Details;
            this.ActionList = new ArrayList();
        }        

        /// <summary>
        /// Returns the ICQ message recipients
        /// </summary>
        private string[] GetRecipients()
        {
            string ICQString = string.Empty;

            for (int i = 0; i < this.MainObject.Recipients.Count; i++)
            {
                // Unlike the e-mail and SMS lookups, this one takes no weekday. An empty user
                // result leaves only ',' and triggers the group lookup.
                string MsgString = SICore.getUserICQFromID(this.MainObject.Recipients[i].ToString()) + ",";

                if (MsgString == ",")
                {
                    MsgString = SICore.getICQsFromGroup(this.MainObject.Recipients[i].ToString());
                }

                // A group result is appended as returned, with no comma added.
                ICQString += MsgString;
            }

            char[] delimiters = { ',' };
            // RemoveEmptyEntries removes the blanks, so '123,,456,' gives two entries. No
            // recipients gives an empty array.
            string[] sRecipientList = ICQString.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            
            return sRecipientList;
        }


        /// <summary>
        /// Recovery notification via ICQ; sends nothing and always returns True
        /// </summary>
        public bool SendRecovery()
        {
            bool SendResult = true;

            return SendResult;
        }


        /// <summary>
        /// Notification via ICQ; sends nothing and always returns True
        /// </summary>
        public bool Send()
        {
            bool SendResult = true;

            return SendResult;
        }


        /// <summary>
        /// Test message via ICQ; sends nothing and always returns True
        /// </summary>
        public bool SendTestMessage(string Recipient)
        {
            bool SendResult = true;

            return SendResult;
        }
        
    }
}
