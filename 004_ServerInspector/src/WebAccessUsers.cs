using System;
using System.Collections;

namespace ServerInspector
{
    /// <summary>
    /// The users of the web access, kept in the web access users file: a placeholder with the
    /// members frmWebAccessUser uses, so the console builds; reading and writing the file is
    /// still to be written.
    /// </summary>
    public class WebAccessUsers
    {
        public ArrayList Users = new ArrayList();

        public void Write()
        {
            throw new NotImplementedException("The web access users file is not written yet.");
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
