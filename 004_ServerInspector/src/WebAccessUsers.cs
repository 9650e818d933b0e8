using System;
using System.Collections;
using Org.Mentalis.Files;

namespace ServerInspector
{
    /// <summary>
    /// The users of the web access, read from the web access users file when made: one INI
    /// section per user named by its Id, the password stored encrypted as the settings store
    /// theirs.
    /// </summary>
    public class WebAccessUsers
    {
        public ArrayList Users = new ArrayList();

        public WebAccessUsers()
        {
            IniReader ini = new IniReader(SICore.getWebAccessUsersConfigFile());
            foreach (string section in ini.GetSectionNames())
            {
                WebAccessUser user = new WebAccessUser();
                user.Id = new Guid(section);
                user.Username = ini.ReadString(section, "Username", string.Empty);
                user.Password = Crypto.Decrypt(ini.ReadString(section, "Password", string.Empty), "CONFIG_ENCRYPTION_KEY");
                user.ControlMonitoring = ini.ReadBoolean(section, "ControlMonitoring", false);
                user.EditMonitoring = ini.ReadBoolean(section, "EditMonitoring", false);
                Users.Add(user);
            }
        }

        /// <summary>
        /// Writes all users; the file is cleared first, so a user removed from Users is gone.
        /// </summary>
        public void Write()
        {
            SICore.ClearFile(SICore.getWebAccessUsersConfigFile());
            IniReader ini = new IniReader(SICore.getWebAccessUsersConfigFile());
            foreach (WebAccessUser user in Users)
            {
                ini.Write(user.Id.ToString(), "Username", user.Username);
                ini.Write(user.Id.ToString(), "Password", Crypto.Encrypt(user.Password, "CONFIG_ENCRYPTION_KEY"));
                ini.Write(user.Id.ToString(), "ControlMonitoring", user.ControlMonitoring);
                ini.Write(user.Id.ToString(), "EditMonitoring", user.EditMonitoring);
            }
        }
    }

    public class WebAccessUser
    {
        public Guid Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool ControlMonitoring { get; set; }
        public bool EditMonitoring { get; set; }
    }
}
