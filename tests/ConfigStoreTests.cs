/*
 * Round-trips the configuration stores through their files: the server list with its checks, check
 * details, recipients, actions and status, then the settings, then users and groups. Each test
 * first calls TestEnvironment.NewDataFolder. It then writes with one object and reads back with a
 * new one, so an assertion passes only if the value came back through the store and not from
 * memory.
 */
using System;
using System.IO;
using Xunit;

namespace ServerInspector.Tests
{
    public class ConfigStoreTests
    {
        [Fact]
        public void ServersChecksAndStatusAreWrittenAndReadBack()
        {
            TestEnvironment.NewDataFolder();
            // Every string field is filled, so the read-back can compare host, password and group,
            // which are set only here.
            Server server = new Server { Id = Guid.NewGuid(), Host = "127.0.0.1", Description = "web", Username = "admin", Password = "secret", Group = "Lab" };
            Resource imap = new Resource { Id = Guid.NewGuid(), Name = "mail", ObjectType = Resource.ResourceType.rtIMAP, Interval = 5 };
            imap.ResourceDetails.Add(new ResourceIMAP { Port = "993", Hostname = "127.0.0.1", IMAPServerUsername = "u", IMAPServerPassword = "p", IMAPTimeOut = "30", ImapMailbox = "INBOX" });
            imap.Recipients.Add("a-user-id");
            Resource ftp = new Resource { Id = Guid.NewGuid(), Name = "files", ObjectType = Resource.ResourceType.rtFTP };
            ftp.ResourceDetails.Add(new ResourceFTP { Host = "127.0.0.1", Port = "21", FTPTimeout = "45", Username = "u", Password = "p" });
            // Hostname, username and domain are empty strings, so the read-back shows that
            // CtrlType and the password still come back when the other fields are empty.
            ftp.Actions.Add(new Action_Service { Hostname = "", Name = "SIEngine", CtrlType = "RESTART", Username = "", Password = "pw", Domain = "" });
            ftp.Actions.Add(new Action_Computer { Domain = "d", Hostname = "h", Restart = true, Username = "u", Password = "pw" });
            server.Resources.Add(imap);
            server.Resources.Add(ftp);
            Servers servers = new Servers();
            servers.Add(server);
            // Status and Alerts are changed only after the server list is written, then stored
            // through WriteStatus. Read is expected to return them for the IMAP check, so the
            // status must reach the same place Read looks in.
            servers.WriteFile(true, "");
            imap.Status = "Error";
            imap.Alerts = 2;
            servers.WriteStatus(imap);

            // A second Servers instance is used, so Read cannot return the objects that were
            // written.
            Servers read = new Servers();
            read.Read();

            Server s = Assert.IsType<Server>(Assert.Single(read.ServerList));
            Assert.Equal("127.0.0.1", s.Host);
            Assert.Equal("secret", s.Password);
            Assert.Equal("Lab", s.Group);
            Assert.Equal(2, s.Resources.Count);
            Resource r1 = (Resource)s.Resources[0], r2 = (Resource)s.Resources[1];
            // The order of the two resources after reading is not assumed. The IMAP check is found
            // by Id, and the other one must be the FTP check.
            Resource imapRead = r1.Id == imap.Id ? r1 : r2, ftpRead = r1.Id == imap.Id ? r2 : r1;
            Assert.Equal("993", ((ResourceIMAP)imapRead.ResourceDetails[0]).Port);
            Assert.Equal("p", ((ResourceIMAP)imapRead.ResourceDetails[0]).IMAPServerPassword);
            Assert.Equal("Error", imapRead.Status);
            Assert.Equal(2, imapRead.Alerts);
            Assert.Equal("a-user-id", Assert.Single(imapRead.Recipients));
            Assert.Equal("45", ((ResourceFTP)ftpRead.ResourceDetails[0]).FTPTimeout);
            // The actions are expected in the order they were added: the service action first,
            // then the computer action.
            Action_Service service = Assert.IsType<Action_Service>(ftpRead.Actions[0]);
            Assert.Equal("RESTART", service.CtrlType);
            Assert.Equal("pw", service.Password);
            Action_Computer computer = Assert.IsType<Action_Computer>(ftpRead.Actions[1]);
            Assert.True(computer.Restart);
            Assert.Equal("h", computer.Hostname);
        }

        [Fact]
        public void SettingsAreWrittenAndReadBackWithEncryptedPasswords()
        {
            string data = TestEnvironment.NewDataFolder();
            Config config = new Config();
            config.PrimaryMailServerHost = "127.0.0.1";
            config.PrimaryMailServerPort = "2525";
            config.PrimaryMailServerPassword = "mail-secret";
            config.MySqlServerPassword = "db-secret";
            config.Language = "German";
            config.UseMySQLDatabase = true;
            config.Write();

            Assert.DoesNotContain("mail-secret", File.ReadAllText(SICore.getServerInspectorConfigFile()));
            // No Read call is made: the values are expected to be present as soon as the Config is
            // constructed.
            Config read = new Config();
            Assert.Equal("2525", read.PrimaryMailServerPort);
            Assert.Equal("mail-secret", read.PrimaryMailServerPassword);
            Assert.Equal("db-secret", read.MySqlServerPassword);
            // The Language string "German" written above is expected to come back as
            // ApplicationLanguage.AlGerman through GetAppLanguage.
            Assert.Equal(ApplicationLanguage.AlGerman, read.GetAppLanguage());
            Assert.True(read.UseMySQLDatabase);
        }

        [Fact]
        public void UsersAndGroupsAreWrittenAndReadBack()
        {
            TestEnvironment.NewDataFolder();
            CfgUser ann = new CfgUser { Id = Guid.NewGuid(), Name = "Ann", EMail = "ann@example.org", Mobile = "+491", Wedensday = "1" };
            CfgUsersGroups users = new CfgUsersGroups();
            users.Add(ann);
            users.Write();
            CfgGroup ops = new CfgGroup { Id = Guid.NewGuid(), Name = "Ops" };
            ops.UsersFortThisGroup.Add(ann.Id.ToString());
            CfgGroups groups = new CfgGroups();
            groups.Add(ops);
            groups.Write();

            // Users and groups are read by separate objects from separate writes, so each store is
            // checked on its own.
            CfgUsersGroups usersRead = new CfgUsersGroups();
            usersRead.Read();
            CfgGroups groupsRead = new CfgGroups();
            groupsRead.Read();

            CfgUser user = Assert.IsType<CfgUser>(Assert.Single(usersRead.UserList));
            Assert.Equal("ann@example.org", user.EMail);
            Assert.Equal("1", user.Wedensday);
            CfgGroup group = Assert.IsType<CfgGroup>(Assert.Single(groupsRead.GroupList));
            Assert.Equal("Ops", group.Name);
            Assert.Equal(ann.Id.ToString(), Assert.Single(group.UsersFortThisGroup));
        }
    }
}
