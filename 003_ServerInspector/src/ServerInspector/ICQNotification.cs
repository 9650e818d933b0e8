/*
 * Stands as the ICQ notification channel for a monitored resource, but none of its send methods
 * contacts anything. SendRecovery, Send and SendTestMessage each return true right away. The class
 * stores the resource and its details and keeps its own Server, RessourceName, RessourceType,
 * Parameters and Status properties backed by private fields. GetRecipients turns recipient IDs
 * into ICQ numbers.
 */
using System;
using System.Management;
using System.Collections;
using System.Windows.Forms;

namespace ServerInspector
{
    class ICQNotification : Notifications
    {
        #region private members

        private object ResourceDetails;

        private string _server,
                        _ressourcename,
                        _ressourcetype,
                        _status,
                        _parameters;

        #endregion private members

        #region public members

        private string BodyText = string.Empty;

        public string Server
        {
            get { return this._server; }
            set { this._server = value; }
        }

        public string RessourceName
        {
            get { return this._ressourcename; }
            set { this._ressourcename = value; }
        }
        public string RessourceType
        {
            get { return this._ressourcetype; }
            set { this._ressourcetype = value; }
        }
        public string Parameters
        {
            get { return this._parameters; }
            set { this._parameters = value; }
        }
        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        public ArrayList ActionList;

        public ICQNotification(Resource ServiceRes, object Details)
        {
            this.MainObject = ServiceRes;
            this.ResourceDetails = Details;
            this.ActionList = new ArrayList();
        }

        /// <summary>
        /// extract recipients of given monitoring service
        /// </summary>
        /// <returns>string array containing all service recipients</returns>
        private string[] GetRecipients()
        {
            // Each ID is tried as a user first. A bare comma means that lookup came back empty, so
            // the ID is resolved as a group instead. Unlike the e-mail and SMS lookups, no weekday
            // is passed.
            string recipients = string.Empty;
            for (int i = 0; i < this.MainObject.Recipients.Count; i++)
            {
                string str = SICore.getUserICQFromID(MainObject.Recipients[i].ToString()) + ",";
                if (str == ",")
                {
                    str = SICore.getICQsFromGroup(MainObject.Recipients[i].ToString());
                }
                recipients += str;
            }

            char[] delimiter = { ',' };
            // Drops empty entries left by empty lookups or trailing commas.
            string[] returnvalue = recipients.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            return returnvalue;
        }
        /// <summary>
        /// icq recovery messages are not sent
        /// </summary>
        /// <returns>always returns true</returns>
        public bool SendRecovery()
        {
            // Callers that treat false as failure will always see this channel as delivered.
            bool EverythingOk = true;
            return EverythingOk;
        }
        /// <summary>
        /// icq messages are not sent
        /// </summary>
        /// <returns>always returns true</returns>
        public bool Send()
        {
            bool EverythingOk = true;
            return EverythingOk;
        }
        /// <summary>
        /// icq test messages are not sent
        /// </summary>
        /// <param name="Recipient">icq recipient</param>
        /// <returns>always returns true</returns>
        public bool SendTestMessage(string Recipient)
        {
            // The Recipient argument is ignored, and nothing is sent.
            bool MessageSent = true;
            return MessageSent;
        }

        #endregion public members
    }
}
