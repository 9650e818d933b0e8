/*
 * Holds per-user notification settings and saves them to, or loads them from, the users INI file,
 * with CfgUsersGroups doing the file work. Each user is one section named by its Guid. A section
 * holds contact details, on/off flags for e-mail, ICQ and SMS inside and outside working time, and
 * one text value per weekday. Write empties the file and writes every user in UserList, while Read
 * clears UserList and rebuilds it from the sections. Add and Delete change only the in-memory list
 * until Write is called.
 */
using System;
using System.Collections;
using Org.Mentalis.Files;

namespace ServerInspector{
    /// <summary>
    /// Plain settings record whose auto-properties have no checks. Strings stay null until they are
    /// set, or until Read fills them, where a missing key becomes an empty string.
    /// </summary>
    [Serializable()]
    public class CfgUser {
        // define all the attributes of the user
        public CfgUser() {
        }

        public string Name {
            get;
            set;
        }

        public string Description {
            get;
            set;
        }

        public string EMail {
            get;
            set;
        }

        public string ICQNumber {
            get;
            set;
        }

        public string Mobile {
            get;
            set;
        }

        public bool AddDefault {
            get;
            set;
        }

        /// <summary>
        /// The six channel flags are read back as true unless the stored value is "false", so a
        /// missing key switches that channel on.
        /// </summary>
        public bool EMailDuringWorking {
            get;
            set;
        }

        public bool EMmailOutsideWorking {
            get;
            set;
        }

        public bool ICQDuringWorking {
            get;
            set;
        }

        public bool ICQOutsideWorking {
            get;
            set;
        }

        /// <summary>
        /// The two Sms flags are stored under the MobileDuringWorking and MobileOutsideWorking
        /// keys, not under their own names.
        /// </summary>
        public bool SmsDuringWorking {
            get;
            set;
        }

        public bool SmsOutsideWorking {
            get;
            set;
        }

        public Guid Id {
            get;
            set;
        }

        /// <summary>
        /// Weekday values are kept as opaque strings; neither Write nor Read parses them.
        /// </summary>
        public string Monday {
            get;
            set;
        }

        public string Tuesday {
            get;
            set;
        }

        /// <summary>
        /// Stored and read under the key Wednesday, not under the property's own name.
        /// </summary>
        public string Wedensday {
            get;
            set;
        }

        public string Thursday {
            get;
            set;
        }

        public string Friday {
            get;
            set;
        }

        public string Saturday {
            get;
            set;
        }

        public string Sunday {
            get;
            set;
        }
    }

    public class CfgUsersGroups {

        public CfgUsersGroups() {
            UserList = new ArrayList();
        }

        /// <summary>
        /// Shared by Write, Read, Add and Delete. It must hold only CfgUser items, because Write
        /// and Delete cast each element to CfgUser.
        /// </summary>
        public ArrayList UserList;

        //Write all the users into users.ini
        public void Write() {
            //Clear the file before
            SICore.ClearFile(SICore.getUsersConfigFile());

            // Every key goes into the section named by the user's Id as text, so all of one user's
            // settings end up together under that Guid.
            IniReader myIni = new IniReader(SICore.getUsersConfigFile());

            //Loop to fill the ini
            for (int i = 0; i < UserList.Count; i++) {
                CfgUser value = (CfgUser)UserList[i];

                myIni.Write(value.Id.ToString(), "Name", value.Name);
                myIni.Write(value.Id.ToString(), "Description", value.Description);
                myIni.Write(value.Id.ToString(), "AddDefault", value.AddDefault.ToString());
                myIni.Write(value.Id.ToString(), "EMail", value.EMail);
                // Flags are written with bool.ToString, which gives True or False; Read compares
                // them after ToLower.
                myIni.Write(value.Id.ToString(), "EMailDuringWorking", value.EMailDuringWorking.ToString());
                myIni.Write(value.Id.ToString(), "EMmailOutsideWorking", value.EMmailOutsideWorking.ToString());
                myIni.Write(value.Id.ToString(), "Mobile", value.Mobile);
                myIni.Write(value.Id.ToString(), "MobileDuringWorking", value.SmsDuringWorking.ToString());
                myIni.Write(value.Id.ToString(), "MobileOutsideWorking", value.SmsOutsideWorking.ToString());
                myIni.Write(value.Id.ToString(), "ICQNumber", value.ICQNumber);
                myIni.Write(value.Id.ToString(), "ICQDuringWorking", value.ICQDuringWorking.ToString());
                myIni.Write(value.Id.ToString(), "ICQOutsideWorking", value.ICQOutsideWorking.ToString());
                myIni.Write(value.Id.ToString(), "AddDefault", value.AddDefault.ToString());

                myIni.Write(value.Id.ToString(), "Monday", value.Monday);
                myIni.Write(value.Id.ToString(), "Tuesday", value.Tuesday);
                myIni.Write(value.Id.ToString(), "Wednesday", value.Wedensday);
                myIni.Write(value.Id.ToString(), "Thursday", value.Thursday);
                myIni.Write(value.Id.ToString(), "Friday", value.Friday);
                myIni.Write(value.Id.ToString(), "Saturday", value.Saturday);
                myIni.Write(value.Id.ToString(), "Sunday", value.Sunday);
            }
        }

        //Read all the users from users.ini
        public void Read() {
            // Cleared first, so calling Read again replaces the loaded users instead of appending
            // copies.
            UserList.Clear();
            IniReader myIni = new IniReader(SICore.getUsersConfigFile());

            ArrayList myList = null;
            myList = myIni.GetSectionNames();

            if (myList != null) {
                foreach (string value in myList) {
                    if (value.Length > 0) {

                        CfgUser myItem = new CfgUser();


                        // A non-empty section name that is not a Guid string makes the Guid
                        // constructor throw, which leaves UserList with only the users read so
                        // far.
                        myItem.Id = new Guid(value);

                        myItem.Name = myIni.ReadString(value, "Name", string.Empty);
                        myItem.Description = myIni.ReadString(value, "Description", string.Empty);

                        // Unlike the channel flags below, AddDefault defaults to false for users:
                        // only a stored "true", in any case, turns it on.
                        if (myIni.ReadString(value, "AddDefault", string.Empty).ToLower() == "true") {
                            myItem.AddDefault = true;
                        } else {
                            myItem.AddDefault = false;
                        }

                        myItem.EMail = myIni.ReadString(value, "EMail", string.Empty);

                        if (myIni.ReadString(value, "EMailDuringWorking", string.Empty).ToLower() == "false") {
                            myItem.EMailDuringWorking = false;
                        } else {
                            myItem.EMailDuringWorking = true;
                        }

                        if (myIni.ReadString(value, "EMmailOutsideWorking", string.Empty).ToLower() == "false") {
                            myItem.EMmailOutsideWorking = false;
                        } else {
                            myItem.EMmailOutsideWorking = true;
                        }

                        myItem.Mobile = myIni.ReadString(value, "Mobile", string.Empty);

                        // Reads the MobileDuringWorking key into SmsDuringWorking, matching the
                        // key name Write uses.
                        if (myIni.ReadString(value, "MobileDuringWorking", string.Empty).ToLower() == "false") {
                            myItem.SmsDuringWorking = false;
                        } else {
                            myItem.SmsDuringWorking = true;
                        }

                        if (myIni.ReadString(value, "MobileOutsideWorking", string.Empty).ToLower() == "false") {
                            myItem.SmsOutsideWorking = false;
                        } else {
                            myItem.SmsOutsideWorking = true;
                        }

                        myItem.ICQNumber = myIni.ReadString(value, "ICQNumber", string.Empty);

                        if (myIni.ReadString(value, "ICQDuringWorking", string.Empty).ToLower() == "false") {
                            myItem.ICQDuringWorking = false;
                        } else {
                            myItem.ICQDuringWorking = true;
                        }

                        if (myIni.ReadString(value, "ICQOutsideWorking", string.Empty).ToLower() == "false") {
                            myItem.ICQOutsideWorking = false;
                        } else {
                            myItem.ICQOutsideWorking = true;
                        }

                        // Missing weekday keys become empty strings rather than null.
                        myItem.Monday = myIni.ReadString(value, "Monday", string.Empty);
                        myItem.Tuesday = myIni.ReadString(value, "Tuesday", string.Empty);
                        myItem.Wedensday = myIni.ReadString(value, "Wednesday", string.Empty);
                        myItem.Thursday = myIni.ReadString(value, "Thursday", string.Empty);
                        myItem.Friday = myIni.ReadString(value, "Friday", string.Empty);
                        myItem.Saturday = myIni.ReadString(value, "Saturday", string.Empty);
                        myItem.Sunday = myIni.ReadString(value, "Sunday", string.Empty);

                        UserList.Add(myItem);
                    }
                }
            }
        }

        //Add a new User to the ArrayList
        public void Add(CfgUser User) {
            // Appends without checking whether a user with the same Id is already in the list.
            UserList.Add(User);
        }


        //delete an existing user, just not written to the config file
        public void Delete(Guid UserId) {
            // Matches users by Id and removes them with RemoveAt while walking forward through
            // UserList.
            for (int x = 0; x < UserList.Count; x++) {
                CfgUser cUser = (CfgUser)UserList[x];

                if (cUser.Id == UserId) {
                    UserList.RemoveAt(x);
                }
            }
        }


    }
}
