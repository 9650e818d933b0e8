/*
 * Keeps the application's settings in memory and moves them to and from one INI file in the config
 * folder under the local application data directory. The constructor calls Read, so every new
 * instance reflects the file as it is at that moment; Write saves the current property values
 * back, and nothing saves automatically. Most flags go to disk as "1" or "0"; the mail, database,
 * FTP and Clickatell passwords and the PIN go as base64 text from Crypto.Encrypt under a fixed
 * passphrase; other values go as they are. Both methods catch any exception and hand it to
 * SICore.WriteDebugLog, so a failure stops the pass midway and never reaches the caller.
 */
using System;
using Org.Mentalis.Files;

namespace ServerInspector
{
    /// <summary>
    /// Each property pairs with one section and key in the INI file, and Write and Read must use
    /// the same key text for it. That text does not always match the property name:
    /// UseMsSQLDatabase is stored under Database/UseMSSqlServer, and PrimaryMailServerUserName
    /// under PrimaryMailServerUsername.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Free text from the General section, "English" when the key is missing; GetAppLanguage
        /// turns it into an ApplicationLanguage value.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Stored as General/Logging; Read sets it only for the exact text "1", so "true" or "yes"
        /// in the file reads as false.
        /// </summary>
        public bool Logging { get; set; }

        /// <summary>
        /// Kept as text and not parsed; a missing key gives "1".
        /// </summary>
        public string LogLines { get; set; }

        /// <summary>
        /// The three update intervals are stored as text and parsed with Convert.ToInt32 in Read. A
        /// missing key gives 5, while a value that isn't a whole number throws and ends Read at
        /// that point.
        /// </summary>
        public int WebOutpHTMLUpdateInterval { get; set; }

        public int WebOutpXMLUpdateInterval { get; set; }

        public int WebOutpMobileUpdateInterval { get; set; }

        public string HTMLFTPHost { get; set; }

        /// <summary>
        /// Ports here and for the mail and other FTP settings stay strings; nothing in this class
        /// checks that they are numeric.
        /// </summary>
        public string HTMLFTPPort { get; set; }

        public string HTMLFTPUserName { get; set; }

        /// <summary>
        /// Held as plain text in memory, and only the file copy is encrypted. An empty value in the
        /// file comes back as an empty string, because Crypto.Decrypt returns early for it.
        /// </summary>
        public string HTMLFTPPassword { get; set; }

        public string HTMLCopyFileDestination { get; set; }

        public bool HTMLFTPPassive { get; set; }

        /// <summary>
        /// This class stores the text unchanged and doesn't parse it.
        /// </summary>
        public string HTMLFieldsToInclude { get; set; }

        public string HTMLFooterFile { get; set; }

        public string HTMLHeaderFile { get; set; }

        public string HTMLPageName { get; set; }

        public bool GenerateHTMLPage { get; set; }

        public bool HTMLFTPUpload { get; set; }

        public bool HTMLCopyFileTo { get; set; }

        public string XMLFTPHost { get; set; }

        public string MobileFTPHost { get; set; }

        public string XMLFTPPort { get; set; }

        public string MobileFTPPort { get; set; }

        public string XMLFTPUserName { get; set; }

        public string MobileFTPUserName { get; set; }

        public string XMLFTPPassword { get; set; }

        public string MobileFTPPassword { get; set; }

        public bool XMLFTPPassive { get; set; }

        public bool MobileFTPPassive { get; set; }

        public string XMLCopyFileDestination { get; set; }

        public string MobileCopyFileDestination { get; set; }

        public string XMLFieldsToInclude { get; set; }

        public bool GenerateXMLPage { get; set; }

        public bool GenerateMobilePage { get; set; }

        public bool XMLFTPUpload { get; set; }

        public bool MobileFTPUpload { get; set; }

        public bool XMLCopyFileTo { get; set; }

        public bool MobileCopyFileTo { get; set; }

        public string ICQNumber { get; set; }

        public string ICQPassword { get; set; }

        public string PrimaryMailServerHost { get; set; }

        public string ClickatellApiId { get; set; }

        public string ClickatellPassword { get; set; }

        public string ClickatellUserName { get; set; }

        /// <summary>
        /// Read falls back to "Clickatell" when the key is missing.
        /// </summary>
        public string SMSType { get; set; }

        public string PrimaryMailServerPort { get; set; }

        public string PrimaryMailServerUserName { get; set; }

        public string PrimaryMailServerPassword { get; set; }

        public string PrimaryMailServerSenderAddress { get; set; }

        public bool PrimaryMailServerUseAuthentication { get; set; }

        public bool PrimaryMailServerHighPriority { get; set; }

        public string SecondaryMailServerHost { get; set; }

        public string SecondaryMailServerPort { get; set; }

        public string SecondaryMailServerUserName { get; set; }

        public string SecondaryMailServerPassword { get; set; }

        public string SecondaryMailServerSenderAddress { get; set; }

        public bool SecondaryMailServerUseAuthentication { get; set; }

        public bool SecondaryMailServerHighPriority { get; set; }

        /// <summary>
        /// The three database-type flags are stored under the Database section with keys
        /// UseMSAccessDatabase, UseMSSqlServer and UseMySqlServer; in Read a missing key sets each
        /// of them to true.
        /// </summary>
        public bool UseMSAccessDatabase { get; set; }

        public bool UseMsSQLDatabase { get; set; }

        public bool UseMySQLDatabase { get; set; }

        /// <summary>
        /// Read parses this flag with ReadInteger and a default of 1, so a file without the key
        /// leaves the database deactivated; only the integer 1 counts as true.
        /// </summary>
        public bool DeactivateDatabase { get; set; }

        public string SqlServerHost { get; set; }

        public string SqlServerUserName { get; set; }

        public string SqlServerPassword { get; set; }

        public string MySqlServerHost { get; set; }

        public string MySqlServerUserName { get; set; }

        public string MySqlServerPassword { get; set; }

        /// <summary>
        /// Text from the Service section, "1" if the key is missing; this class doesn't convert it
        /// to a number.
        /// </summary>
        public string ServiceStartDelay { get; set; }

        /// <summary>
        /// Read through ReadInteger with a default of 30 and written back as an int.
        /// </summary>
        public int StatusRefreshInterval { get; set; }

        /// <summary>
        /// Serial setting for the GSM device; a missing key gives "19200" here and "COM1" for
        /// ComPort, both kept as text.
        /// </summary>
        public string BaudRate { get; set; }

        /// <summary>
        /// Encrypted in the file like the passwords; an empty value in the file means an empty
        /// string here.
        /// </summary>
        public string PIN { get; set; }

        public string ComPort { get; set; }

        public string FailoverSMSRecipient { get; set; }

        /// <summary>
        /// Unlike the other flags, this one is written as a bool and read back with ReadBoolean,
        /// default false, rather than as a "1"/"0" string.
        /// </summary>
        public bool FailoverSMSActive { get; set; }

        public bool SmartphoneAccess { get; set; }

        public bool UseEmbeddedWebserver { get; set; }

        /// <summary>
        /// Stored under the Smartphone section next to SmartphoneAccess and UseEmbeddedWebserver;
        /// kept as a string.
        /// </summary>
        public string EmbeddedWebserverPort { get; set; }

        /// <summary>
        /// Every construction reads the INI file. If that read fails partway, the properties not
        /// yet assigned keep their type defaults (null strings, false, 0), and the error only
        /// reaches the debug log.
        /// </summary>
        public Config()
        {
            Read();
        }

        /// <summary>
        /// Upper-cases Language and compares it with "ENGLISH": "english" or "English" give
        /// AlEnglish, while any other text, such as "French" or "", gives AlGerman.
        /// </summary>
        public ApplicationLanguage GetAppLanguage()
        {
            if (Language.ToUpper() == "ENGLISH")
            {
                return ApplicationLanguage.AlEnglish;
            }

            return ApplicationLanguage.AlGerman;
        }

        /// <summary>
        /// Opens the INI file and writes every property, one key at a time: flags as "1"/"0"
        /// (FailoverSMSActive excepted), secrets as base64 text from Crypto.Encrypt, the rest
        /// unchanged. An exception at any key skips all later writes in the method and is logged,
        /// not rethrown.
        /// </summary>
        public void Write()
        {
            try
            {
                // Same path as in Read; the two must stay equal, or saved settings won't be loaded
                // again.
                IniReader newIni = new IniReader(SICore.GetLocalApplicationDataDirectory() + "config\\ServerInspector.ini");

                newIni.Write("MailServers", "PrimaryMailServerHost", PrimaryMailServerHost);
                newIni.Write("MailServers", "PrimaryMailServerPort", PrimaryMailServerPort);
                newIni.Write("MailServers", "PrimaryMailServerUsername", PrimaryMailServerUserName);
                // Crypto.Encrypt derives the key and IV from the passphrase and returns base64, so
                // the INI value stays printable text. Read decrypts with the same passphrase;
                // changing it in one method only would leave stored values that no longer decrypt
                // to the original text.
                newIni.Write("MailServers", "PrimaryMailServerPassword", Crypto.Encrypt(PrimaryMailServerPassword, "CONFIG_ENCRYPTION_KEY"));
                newIni.Write("MailServers", "PrimaryMailServerSenderAddress", PrimaryMailServerSenderAddress);

                newIni.Write("MailServers", "SecondaryMailServerHost", SecondaryMailServerHost);
                newIni.Write("MailServers", "SecondaryMailServerPort", SecondaryMailServerPort);
                newIni.Write("MailServers", "SecondaryMailServerUsername", SecondaryMailServerUserName);
                newIni.Write("MailServers", "SecondaryMailServerPassword", Crypto.Encrypt(SecondaryMailServerPassword, "CONFIG_ENCRYPTION_KEY"));
                newIni.Write("MailServers", "SecondaryMailServerSenderAddress", SecondaryMailServerSenderAddress);

                newIni.Write("ICQ", "ICQNumber", ICQNumber);
                newIni.Write("ICQ", "ICQPassword", ICQPassword);

                // The flag blocks below map true to "1" and false to "0", the only text Read turns
                // back into true.
                if (SecondaryMailServerUseAuthentication)
                {
                    newIni.Write("MailServers", "SecondaryMailServerUseAuthentication", "1");
                }
                else
                {
                    newIni.Write("MailServers", "SecondaryMailServerUseAuthentication", "0");
                }
                if (SecondaryMailServerHighPriority)
                {
                    newIni.Write("MailServers", "SecondaryMailServerHighPriority", "1");
                }
                else
                {
                    newIni.Write("MailServers", "SecondaryMailServerHighPriority", "0");
                }

                if (PrimaryMailServerUseAuthentication)
                {
                    newIni.Write("MailServers", "PrimaryMailServerUseAuthentication", "1");
                }
                else
                {
                    newIni.Write("MailServers", "PrimaryMailServerUseAuthentication", "0");
                }
                if (PrimaryMailServerHighPriority)
                {
                    newIni.Write("MailServers", "PrimaryMailServerHighPriority", "1");
                }
                else
                {
                    newIni.Write("MailServers", "PrimaryMailServerHighPriority", "0");
                }

                if (UseMSAccessDatabase)
                {
                    newIni.Write("Database", "UseMSAccessDatabase", "1");
                }
                else
                {
                    newIni.Write("Database", "UseMSAccessDatabase", "0");
                }
                // The key is UseMSSqlServer, not the property name; Read uses the same key.
                if (UseMsSQLDatabase)
                {
                    newIni.Write("Database", "UseMSSqlServer", "1");
                }
                else
                {
                    newIni.Write("Database", "UseMSSqlServer", "0");
                }
                if (UseMySQLDatabase)
                {
                    newIni.Write("Database", "UseMySqlServer", "1");
                }
                else
                {
                    newIni.Write("Database", "UseMySqlServer", "0");
                }
                newIni.Write("Database", "SqlServerHost", SqlServerHost);
                newIni.Write("Database", "SqlServerUsername", SqlServerUserName);
                // The database passwords are encrypted the same way as the mail passwords before
                // they reach the file.
                newIni.Write("Database", "SqlServerPassword", Crypto.Encrypt(SqlServerPassword, "CONFIG_ENCRYPTION_KEY"));
                newIni.Write("Database", "MySqlServerHost", MySqlServerHost);
                newIni.Write("Database", "MySqlServerUsername", MySqlServerUserName);
                newIni.Write("Database", "MySqlServerPassword", Crypto.Encrypt(MySqlServerPassword, "CONFIG_ENCRYPTION_KEY"));
                if (DeactivateDatabase)
                {
                    newIni.Write("Database", "DeactivateDatabase", "1");
                }
                else
                {
                    newIni.Write("Database", "DeactivateDatabase", "0");
                }

                newIni.Write("GSMDevice", "ClickatellApiId", ClickatellApiId);
                newIni.Write("GSMDevice", "ClickatellUsername", ClickatellUserName);
                newIni.Write("GSMDevice", "ClickatellPassword", Crypto.Encrypt(ClickatellPassword, "CONFIG_ENCRYPTION_KEY"));
                newIni.Write("GSMDevice", "SMSType", SMSType);
                newIni.Write("GSMDevice", "BaudRate", BaudRate);
                newIni.Write("GSMDevice", "ComPort", ComPort);
                // Passed as a bool, unlike the other flags; Read uses ReadBoolean to match.
                newIni.Write("GSMDevice", "FailoverSMSActive", FailoverSMSActive);
                newIni.Write("GSMDevice", "FailoverSMSRecipient", FailoverSMSRecipient);
                // The PIN is encrypted like the passwords.
                newIni.Write("GSMDevice", "PIN", Crypto.Encrypt(PIN, "CONFIG_ENCRYPTION_KEY"));

                if (SmartphoneAccess)
                {
                    newIni.Write("Smartphone", "SmartphoneAccess", "1");
                }
                else
                {
                    newIni.Write("Smartphone", "SmartphoneAccess", "0");
                }
                if (UseEmbeddedWebserver)
                {
                    newIni.Write("Smartphone", "UseEmbeddedWebserver", "1");
                }
                else
                {
                    newIni.Write("Smartphone", "UseEmbeddedWebserver", "0");
                }
                newIni.Write("Smartphone", "EmbeddedWebserverPort", EmbeddedWebserverPort);

                newIni.Write("Service", "ServiceStartDelay", ServiceStartDelay);
                newIni.Write("Log", "LogLines", LogLines);
                // Interval values go to the file as ints. Read takes StatusRefreshInterval back
                // with ReadInteger, and the WebOutput intervals as strings parsed by
                // Convert.ToInt32.
                newIni.Write("General", "StatusRefreshInterval", StatusRefreshInterval);
                newIni.Write("General", "Language", Language);

                if (Logging)
                {
                    newIni.Write("General", "Logging", "1");
                }
                else
                {
                    newIni.Write("General", "Logging", "0");
                }

                if (GenerateHTMLPage)
                {
                    newIni.Write("WebOutput", "GenerateHTMLPage", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "GenerateHTMLPage", "0");
                }
                newIni.Write("WebOutput", "WebOutpHTMLUpdateInterval", WebOutpHTMLUpdateInterval);
                newIni.Write("WebOutput", "WebOutpXMLUpdateInterval", WebOutpXMLUpdateInterval);
                newIni.Write("WebOutput", "WebOutpMobileUpdateInterval", WebOutpMobileUpdateInterval);
                newIni.Write("WebOutput", "HTMLPageName", HTMLPageName);
                newIni.Write("WebOutput", "HTMLHeaderFile", HTMLHeaderFile);
                newIni.Write("WebOutput", "HTMLFooterFile", HTMLFooterFile);
                newIni.Write("WebOutput", "HTMLFieldsToInclude", HTMLFieldsToInclude);
                if (HTMLCopyFileTo)
                {
                    newIni.Write("WebOutput", "HTMLCopyFileTo", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "HTMLCopyFileTo", "0");
                }
                newIni.Write("WebOutput", "HTMLCopyFileDestination", HTMLCopyFileDestination);
                newIni.Write("WebOutput", "HTMLFTPHost", HTMLFTPHost);
                newIni.Write("WebOutput", "HTMLFTPPort", HTMLFTPPort);
                newIni.Write("WebOutput", "HTMLFTPUsername", HTMLFTPUserName);
                // The FTP passwords for the HTML, XML and Mobile outputs are each encrypted the
                // same way.
                newIni.Write("WebOutput", "HTMLFTPPassword", Crypto.Encrypt(HTMLFTPPassword, "CONFIG_ENCRYPTION_KEY"));
                if (HTMLFTPPassive)
                {
                    newIni.Write("WebOutput", "HTMLFTPPassive", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "HTMLFTPPassive", "0");
                }
                if (HTMLFTPUpload)
                {
                    newIni.Write("WebOutput", "HTMLFTPUpload", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "HTMLFTPUpload", "0");
                }
                if (GenerateXMLPage)
                {
                    newIni.Write("WebOutput", "GenerateXMLPage", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "GenerateXMLPage", "0");
                }
                newIni.Write("WebOutput", "XMLFieldsToInclude", XMLFieldsToInclude);
                if (XMLCopyFileTo)
                {
                    newIni.Write("WebOutput", "XMLCopyFileTo", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "XMLCopyFileTo", "0");
                }
                newIni.Write("WebOutput", "XMLCopyFileDestination", XMLCopyFileDestination);
                newIni.Write("WebOutput", "XMLFTPHost", XMLFTPHost);
                newIni.Write("WebOutput", "XMLFTPPort", XMLFTPPort);
                newIni.Write("WebOutput", "XMLFTPUsername", XMLFTPUserName);
                newIni.Write("WebOutput", "XMLFTPPassword", Crypto.Encrypt(XMLFTPPassword, "CONFIG_ENCRYPTION_KEY"));
                if (XMLFTPPassive)
                {
                    newIni.Write("WebOutput", "XMLFTPPassive", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "XMLFTPPassive", "0");
                }
                if (XMLFTPUpload)
                {
                    newIni.Write("WebOutput", "XMLFTPUpload", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "XMLFTPUpload", "0");
                }
                if (GenerateMobilePage)
                {
                    newIni.Write("WebOutput", "GenerateMobilePage", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "GenerateMobilePage", "0");
                }
                if (MobileCopyFileTo)
                {
                    newIni.Write("WebOutput", "MobileCopyFileTo", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "MobileCopyFileTo", "0");
                }
                newIni.Write("WebOutput", "MobileCopyFileDestination", MobileCopyFileDestination);
                newIni.Write("WebOutput", "MobileFTPHost", MobileFTPHost);
                newIni.Write("WebOutput", "MobileFTPPort", MobileFTPPort);
                newIni.Write("WebOutput", "MobileFTPUsername", MobileFTPUserName);
                newIni.Write("WebOutput", "MobileFTPPassword", Crypto.Encrypt(MobileFTPPassword, "CONFIG_ENCRYPTION_KEY"));
                if (MobileFTPPassive)
                {
                    newIni.Write("WebOutput", "MobileFTPPassive", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "MobileFTPPassive", "0");
                }
                if (MobileFTPUpload)
                {
                    newIni.Write("WebOutput", "MobileFTPUpload", "1");
                }
                else
                {
                    newIni.Write("WebOutput", "MobileFTPUpload", "0");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a caller can't tell a failed save from a
                // successful one.
                SICore.WriteDebugLog("Config Write", ex);
            }
        }

        /// <summary>
        /// Reads each key with a default for when it's missing, turns "1"/"0" strings into booleans
        /// and decrypts the stored secrets. Assignments run in order, so an exception from parsing,
        /// base64 decoding or decryption leaves every later property untouched; it is logged and
        /// not rethrown. Called from the constructor, and it can be called again to reload the
        /// file.
        /// </summary>
        public void Read()
        {
            try
            {
                // Must match the path used by Write.
                IniReader newIni = new IniReader(SICore.GetLocalApplicationDataDirectory() + "config\\ServerInspector.ini");

                PrimaryMailServerHost = newIni.ReadString("MailServers", "PrimaryMailServerHost", "127.0.0.1");
                PrimaryMailServerPort = newIni.ReadString("MailServers", "PrimaryMailServerPort", "");
                PrimaryMailServerUserName = newIni.ReadString("MailServers", "PrimaryMailServerUsername", "");
                // An empty or missing value decrypts to an empty string. A value that isn't valid
                // base64 makes Convert.FromBase64String throw, which ends Read here.
                PrimaryMailServerPassword = Crypto.Decrypt(newIni.ReadString("MailServers", "PrimaryMailServerPassword", ""), "CONFIG_ENCRYPTION_KEY");
                PrimaryMailServerSenderAddress = newIni.ReadString("MailServers", "PrimaryMailServerSenderAddress", "");

                SecondaryMailServerHost = newIni.ReadString("MailServers", "SecondaryMailServerHost", "127.0.0.1");
                SecondaryMailServerPort = newIni.ReadString("MailServers", "SecondaryMailServerPort", "");
                SecondaryMailServerUserName = newIni.ReadString("MailServers", "SecondaryMailServerUsername", "");
                SecondaryMailServerPassword = Crypto.Decrypt(newIni.ReadString("MailServers", "SecondaryMailServerPassword", ""), "CONFIG_ENCRYPTION_KEY");
                SecondaryMailServerSenderAddress = newIni.ReadString("MailServers", "SecondaryMailServerSenderAddress", "");

                // Only the exact text "1" sets the flag; the default "0" covers a missing key.
                if (newIni.ReadString("Smartphone", "SmartphoneAccess", "0") == "1")
                {
                    SmartphoneAccess = true;
                }
                else
                {
                    SmartphoneAccess = false;
                }
                if (newIni.ReadString("Smartphone", "UseEmbeddedWebserver", "0") == "1")
                {
                    UseEmbeddedWebserver = true;
                }
                else
                {
                    UseEmbeddedWebserver = false;
                }
                EmbeddedWebserverPort = newIni.ReadString("Smartphone", "EmbeddedWebserverPort", "");

                ICQNumber = newIni.ReadString("ICQ", "ICQNumber", "");
                ICQPassword = newIni.ReadString("ICQ", "ICQPassword", "");

                if (newIni.ReadString("MailServers", "SecondaryMailServerUseAuthentication", "0") == "1")
                {
                    SecondaryMailServerUseAuthentication = true;
                }
                else
                {
                    SecondaryMailServerUseAuthentication = false;
                }
                if (newIni.ReadString("MailServers", "SecondaryMailServerHighPriority", "0") == "1")
                {
                    SecondaryMailServerHighPriority = true;
                }
                else
                {
                    SecondaryMailServerHighPriority = false;
                }

                if (newIni.ReadString("MailServers", "PrimaryMailServerUseAuthentication", "0") == "1")
                {
                    PrimaryMailServerUseAuthentication = true;
                }
                else
                {
                    PrimaryMailServerUseAuthentication = false;
                }
                if (newIni.ReadString("MailServers", "PrimaryMailServerHighPriority", "0") == "1")
                {
                    PrimaryMailServerHighPriority = true;
                }
                else
                {
                    PrimaryMailServerHighPriority = false;
                }

                // These three keys default to "1", so a missing key sets the flag to true.
                if (newIni.ReadString("Database", "UseMSAccessDatabase", "1") == "1")
                {
                    UseMSAccessDatabase = true;
                }
                if (newIni.ReadString("Database", "UseMSSqlServer", "1") == "1")
                {
                    UseMsSQLDatabase = true;
                }
                if (newIni.ReadString("Database", "UseMySqlServer", "1") == "1")
                {
                    UseMySQLDatabase = true;
                }
                SqlServerHost = newIni.ReadString("Database", "SqlServerHost", "1");
                SqlServerUserName = newIni.ReadString("Database", "SqlServerUsername", "1");
                // Decrypted the same way as the mail passwords; an empty value stays empty.
                SqlServerPassword = Crypto.Decrypt(newIni.ReadString("Database", "SqlServerPassword", ""), "CONFIG_ENCRYPTION_KEY");
                MySqlServerHost = newIni.ReadString("Database", "MySqlServerHost", "1");
                MySqlServerUserName = newIni.ReadString("Database", "MySqlServerUsername", "1");
                MySqlServerPassword = Crypto.Decrypt(newIni.ReadString("Database", "MySqlServerPassword", ""), "CONFIG_ENCRYPTION_KEY");

                // Read as an integer, not a string: 1 or a missing key deactivates the database,
                // and 0 or any other integer activates it.
                if (newIni.ReadInteger("Database", "DeactivateDatabase", 1) == 1)
                {
                    DeactivateDatabase = true;
                }
                else
                {
                    DeactivateDatabase = false;
                }

                ClickatellApiId = newIni.ReadString("GSMDevice", "ClickatellApiId", "1");
                ClickatellUserName = newIni.ReadString("GSMDevice", "ClickatellUsername", "1");
                ClickatellPassword = Crypto.Decrypt(newIni.ReadString("GSMDevice", "ClickatellPassword", ""), "CONFIG_ENCRYPTION_KEY");
                // Missing GSM keys fall back to "Clickatell", "19200" and "COM1" in turn.
                SMSType = newIni.ReadString("GSMDevice", "SMSType", "Clickatell");
                BaudRate = newIni.ReadString("GSMDevice", "BaudRate", "19200");
                ComPort = newIni.ReadString("GSMDevice", "ComPort", "COM1");
                FailoverSMSRecipient = newIni.ReadString("GSMDevice", "FailoverSMSRecipient", "");
                // ReadBoolean matches the bool that Write stores for this key.
                FailoverSMSActive = newIni.ReadBoolean("GSMDevice", "FailoverSMSActive", false);
                PIN = Crypto.Decrypt(newIni.ReadString("GSMDevice", "PIN", ""), "CONFIG_ENCRYPTION_KEY");

                ServiceStartDelay = newIni.ReadString("Service", "ServiceStartDelay", "1");
                // Defaults to 30 when the key is missing.
                StatusRefreshInterval = newIni.ReadInteger("General", "StatusRefreshInterval", 30);
                LogLines = newIni.ReadString("Log", "LogLines", "1");
                // The default "English" makes GetAppLanguage return AlEnglish when the file has no
                // Language key.
                Language = newIni.ReadString("General", "Language", "English");

                if (newIni.ReadString("General", "Logging", "0") == "1")
                {
                    Logging = true;
                }
                else
                {
                    Logging = false;
                }

                if (newIni.ReadString("WebOutput", "GenerateHTMLPage", "0") == "1")
                {
                    GenerateHTMLPage = true;
                }
                else
                {
                    GenerateHTMLPage = false;
                }

                HTMLPageName = newIni.ReadString("WebOutput", "HTMLPageName", "");
                // Example: a missing key gives "5" and so 5. "abc" or an empty value throws
                // FormatException, and the catch then leaves HTMLHeaderFile and every later
                // property unassigned.
                WebOutpHTMLUpdateInterval = Convert.ToInt32(newIni.ReadString("WebOutput", "WebOutpHTMLUpdateInterval", "5"));
                WebOutpXMLUpdateInterval = Convert.ToInt32(newIni.ReadString("WebOutput", "WebOutpXMLUpdateInterval", "5"));
                WebOutpMobileUpdateInterval = Convert.ToInt32(newIni.ReadString("WebOutput", "WebOutpMobileUpdateInterval", "5"));
                HTMLHeaderFile = newIni.ReadString("WebOutput", "HTMLHeaderFile", "");
                HTMLFooterFile = newIni.ReadString("WebOutput", "HTMLFooterFile", "");
                HTMLFieldsToInclude = newIni.ReadString("WebOutput", "HTMLFieldsToInclude", "");
                if (newIni.ReadString("WebOutput", "HTMLCopyFileTo", "0") == "1")
                {
                    HTMLCopyFileTo = true;
                }
                else
                {
                    HTMLCopyFileTo = false;
                }
                if (newIni.ReadString("WebOutput", "HTMLFTPUpload", "0") == "1")
                {
                    HTMLFTPUpload = true;
                }
                else
                {
                    HTMLFTPUpload = false;
                }
                HTMLCopyFileDestination = newIni.ReadString("WebOutput", "HTMLCopyFileDestination", "");
                HTMLFTPHost = newIni.ReadString("WebOutput", "HTMLFTPHost", "");
                HTMLFTPPort = newIni.ReadString("WebOutput", "HTMLFTPPort", "");
                HTMLFTPUserName = newIni.ReadString("WebOutput", "HTMLFTPUsername", "");
                // Decrypted like the other passwords; an empty value returns an empty string
                // without touching the cipher.
                HTMLFTPPassword = Crypto.Decrypt(newIni.ReadString("WebOutput", "HTMLFTPPassword", ""), "CONFIG_ENCRYPTION_KEY");
                if (newIni.ReadString("WebOutput", "HTMLFTPPassive", "0") == "1")
                {
                    HTMLFTPPassive = true;
                }
                else
                {
                    HTMLFTPPassive = false;
                }

                if (newIni.ReadString("WebOutput", "GenerateXMLPage", "0") == "1")
                {
                    GenerateXMLPage = true;
                }
                else
                {
                    GenerateXMLPage = false;
                }

                // The XML block follows the HTML one: flags from "1"/"0", destinations and FTP
                // details as text, and the password decrypted.
                XMLFieldsToInclude = newIni.ReadString("WebOutput", "XMLFieldsToInclude", "");
                if (newIni.ReadString("WebOutput", "XMLCopyFileTo", "0") == "1")
                {
                    XMLCopyFileTo = true;
                }
                else
                {
                    XMLCopyFileTo = false;
                }
                if (newIni.ReadString("WebOutput", "XMLFTPUpload", "0") == "1")
                {
                    XMLFTPUpload = true;
                }
                else
                {
                    XMLFTPUpload = false;
                }
                if (newIni.ReadString("WebOutput", "XMLFTPPassive", "0") == "1")
                {
                    XMLFTPPassive = true;
                }
                else
                {
                    XMLFTPPassive = false;
                }
                XMLCopyFileDestination = newIni.ReadString("WebOutput", "XMLCopyFileDestination", "");
                XMLFTPHost = newIni.ReadString("WebOutput", "XMLFTPHost", "");
                XMLFTPPort = newIni.ReadString("WebOutput", "XMLFTPPort", "");
                XMLFTPUserName = newIni.ReadString("WebOutput", "XMLFTPUsername", "");
                XMLFTPPassword = newIni.ReadString("WebOutput", "XMLFTPPassword", "");
                XMLFTPPassword = Crypto.Decrypt(newIni.ReadString("WebOutput", "XMLFTPPassword", ""), "CONFIG_ENCRYPTION_KEY");

                //Mobile Device Output
                if (newIni.ReadString("WebOutput", "GenerateMobilePage", "0") == "1")
                {
                    GenerateMobilePage = true;
                }
                else
                {
                    GenerateMobilePage = false;
                }
                // The Mobile output settings follow the same pattern, with flags off and text
                // empty when keys are missing.
                if (newIni.ReadString("WebOutput", "MobileCopyFileTo", "0") == "1")
                {
                    MobileCopyFileTo = true;
                }
                else
                {
                    MobileCopyFileTo = false;
                }
                if (newIni.ReadString("WebOutput", "MobileFTPUpload", "0") == "1")
                {
                    MobileFTPUpload = true;
                }
                else
                {
                    MobileFTPUpload = false;
                }
                if (newIni.ReadString("WebOutput", "MobileFTPPassive", "0") == "1")
                {
                    MobileFTPPassive = true;
                }
                else
                {
                    MobileFTPPassive = false;
                }
                MobileCopyFileDestination = newIni.ReadString("WebOutput", "MobileCopyFileDestination", "");
                MobileFTPHost = newIni.ReadString("WebOutput", "MobileFTPHost", "");
                MobileFTPPort = newIni.ReadString("WebOutput", "MobileFTPPort", "");
                MobileFTPUserName = newIni.ReadString("WebOutput", "MobileFTPUsername", "");
                MobileFTPPassword = newIni.ReadString("WebOutput", "MobileFTPPassword", "");
                // Last assignment in Read; reaching it means every property above was loaded from
                // the file or from its default.
                MobileFTPPassword = Crypto.Decrypt(newIni.ReadString("WebOutput", "MobileFTPPassword", ""), "CONFIG_ENCRYPTION_KEY");
            }
            catch (Exception ex)
            {
                // Logged only, so the caller gets a Config whose properties may be only partly
                // loaded.
                SICore.WriteDebugLog("Config Read", ex);
            }
        }
    }
}
