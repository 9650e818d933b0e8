using System;

namespace ServerInspector
{
    /// <summary>
    /// Checks a licence key and gives what it licenses. The key algorithm is not part of this
    /// code, so no key can be verified and every key is refused.
    /// </summary>
    public static class Licensing
    {
        public static bool ValidateKey(string key, out string check, out string version, out int serverCount,
            out DateTime? expiration, out string domain)
        {
            check = string.Empty;
            version = string.Empty;
            serverCount = 0;
            expiration = null;
            domain = string.Empty;
            return false;
        }
    }
}
