/*
 * Keeps an in-memory list of group records and saves it to, or loads it from, the groups INI file,
 * with one section per group named by the group's Guid. Write empties the file and then writes
 * every group in GroupList. Read clears GroupList and rebuilds it from the file's sections, so
 * changes made through Add and Delete only reach disk on the next Write. Each group's member list
 * is stored as a single comma-joined Users key.
 */
using System;
using System.Collections;
using Org.Mentalis.Files;

namespace ServerInspector {
    public class CfgGroups {

        public CfgGroups() {
            GroupList = new ArrayList();
        }

        /// <summary>
        /// Shared by Write, Read, Add and Delete. It must hold only CfgGroup items, because Write
        /// and Delete cast each element to CfgGroup.
        /// </summary>
        public ArrayList GroupList;

        //Write all the groups into groups.ini
        public void Write() {
            //Clear the file before
            SICore.ClearFile(SICore.getGroupsConfigFile());

            IniReader myIni = new IniReader(SICore.getGroupsConfigFile());

            //Loop to fill the ini
            for (int i = 0; i < GroupList.Count; i++) {
                CfgGroup value = (CfgGroup)GroupList[i];

                myIni.Write(value.Id.ToString(), "Name", value.Name);
                myIni.Write(value.Id.ToString(), "Description", value.Description);
                myIni.Write(value.Id.ToString(), "AddDefault", value.AddDefault.ToString());
                string UsersList = string.Empty;
                for (int j = 0; j < value.UsersFortThisGroup.Count; j++) {
                    // Each member is stored through ToString, so two members give "a," and then
                    // "a,b," before the trailing comma is cut off. An empty member list writes an
                    // empty Users value.
                    UsersList = UsersList + value.UsersFortThisGroup[j].ToString() + ",";
                }
                if (UsersList.EndsWith(",")) {
                    UsersList = UsersList.Substring(0, UsersList.Length - 1);
                }
                myIni.Write(value.Id.ToString(), "Users", UsersList);
            }
        }

        // read all the groups from groups.ini
        public void Read() {
            GroupList.Clear();
            IniReader myIni = new IniReader(SICore.getGroupsConfigFile());

            ArrayList myList = null;
            myList = myIni.GetSectionNames();

            if (myList != null) {
                foreach (string value in myList) {
                    if (value.Length > 0) {
                        CfgGroup myItem = new CfgGroup();

                        // The section name must be a Guid string. Any other non-empty name makes
                        // the Guid constructor throw, which leaves GroupList holding only the
                        // groups read so far.
                        myItem.Id = new Guid(value);
                        myItem.Name = myIni.ReadString(value, "Name", string.Empty);
                        myItem.Description = myIni.ReadString(value, "Description", string.Empty);

                        // Any value other than "false", including a missing key, turns AddDefault
                        // on for groups.
                        if (myIni.ReadString(value, "AddDefault", string.Empty).ToLower() == "false") {
                            myItem.AddDefault = false;
                        } else {
                            myItem.AddDefault = true;
                        }

                        string UsersFortGroup = string.Empty;
                        UsersFortGroup = myIni.ReadString(value, "Users", string.Empty);
                        char[] separator = { ',' };
                        // Empty entries are dropped, so an empty Users value gives no members.
                        // Members come back as strings, whatever type was originally added.
                        string[] users = UsersFortGroup.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in users) {
                            myItem.UsersFortThisGroup.Add(str);
                        }
                        GroupList.Add(myItem);
                    }
                }
            }
        }

        // add an entry to the group list
        public void Add(CfgGroup group) {
            GroupList.Add(group);
        }

        // delete an existing group
        public void Delete(Guid groupId) {
            for (int x = 0; x < GroupList.Count; x++) {
                CfgGroup cGroup = (CfgGroup)GroupList[x];

                if (cGroup.Id == groupId) {
                    GroupList.RemoveAt(x);
                }
            }
        }
    }

    [Serializable()]
    public class CfgGroup {

        public CfgGroup() {
            UsersFortThisGroup = new ArrayList();
        }
        // define all the attributes of the Group

        public string Name {
            get;
            set;
        }

        public Guid Id {
            get;
            set;
        }

        public string Description {
            get;
            set;
        }

        public bool AddDefault {
            get;
            set;
        }

        private ArrayList _usersforthisgroup;

        public ArrayList UsersFortThisGroup {
            get { return _usersforthisgroup; }
            set { _usersforthisgroup = value; }
        }

    }
}
