using System;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Encrypts and decrypts strings
/// </summary>
public class Crypto
{
    /// <summary>
    /// Encrypts a clear text byte data, using supplied Key and IV Bytes as encryption seed
    /// Returns a byte array
    /// </summary>
    public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
    {
        MemoryStream ms = new MemoryStream();
        Rijndael alg = Rijndael.Create();
        alg.Key = Key;
        alg.IV = IV;
        CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(clearData, 0, clearData.Length);
        // Closing the CryptoStream writes the final padded block into ms. Calling ToArray before
        // Close would return the data without its last block.
        cs.Close();
        byte[] encryptedData = ms.ToArray();
        return encryptedData;

    }
    /// <summary>
    /// Encrypts a clear text string, using a supplied password as encryption seed
    /// returns a base64 encoded string
    /// </summary>
    public static string Encrypt(string clearText, string Password)
    {
        // Unicode is UTF-16, two bytes per character, and Decrypt decodes with the same encoding.
        byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x53, 0x41, 0x4c, 0x54, 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4f, 0x4c, 0x44 });
        // Key and IV come from one derived byte stream: the first 32 bytes become the key and the
        // next 16 the IV. Every overload must take them in this order, or stored values will not
        // decrypt.
        byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
        return Convert.ToBase64String(encryptedData);
    }
    public static byte[] Encrypt(byte[] clearData, string Password)
    {
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x53, 0x41, 0x4c, 0x54, 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4f, 0x4c, 0x44 });
        return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
    }
    public static void Encrypt(string fileIn, string fileOut, string Password)
    {
        FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
        FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x53, 0x41, 0x4c, 0x54, 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4f, 0x4c, 0x44 });
        Rijndael alg = Rijndael.Create();
        alg.Key = pdb.GetBytes(32);
        alg.IV = pdb.GetBytes(16);
        CryptoStream cs = new CryptoStream(fsOut, alg.CreateEncryptor(), CryptoStreamMode.Write);
        int bufferLen = 4096;
        byte[] buffer = new byte[bufferLen];
        int bytesRead;
        do
        {
            bytesRead = fsIn.Read(buffer, 0, bufferLen);
            cs.Write(buffer, 0, bytesRead);
        } while (bytesRead != 0);
        // The last pass writes zero bytes and changes nothing. Close then flushes the final padded
        // block and also closes fsOut.
        cs.Close();
        fsIn.Close();
    }
    /// <summary>
    /// Decrypts cipher byte data, using supplied Key and IV Bytes as decryption seed
    /// Returns a byte array
    /// </summary>
    public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
    {
        MemoryStream ms = new MemoryStream();
        Rijndael alg = Rijndael.Create();
        alg.Key = Key;
        alg.IV = IV;
        CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(cipherData, 0, cipherData.Length);
        cs.Close();
        byte[] decryptedData = ms.ToArray();
        return decryptedData;
    }
    /// <summary>
    /// Decrypts a base64 encoded string, using a supplied password as decryption seed
    /// </summary>
    public static string Decrypt(string cipherText, string Password)
    {
        // An empty string returns at once because a missing ini key reads as "". Encrypting ""
        // still yields one 16-byte padding block, which is 24 base64 characters. So an empty value
        // in the file was never produced by Encrypt.
        if (cipherText == string.Empty) return string.Empty;
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x53, 0x41, 0x4c, 0x54, 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4f, 0x4c, 0x44 });
        byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
        return System.Text.Encoding.Unicode.GetString(decryptedData);
    }
}
