/*
 * Encrypts and decrypts strings with Rijndael, deriving the key and IV from the password that
 * Text() rebuilds on each call. Crypt turns text into UTF-16 bytes, encrypts them through a
 * CryptoStream over a MemoryStream and returns Base64, and Decrypt reverses each step. Both paths
 * use the same password and salt, so they derive the same key and IV.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace eDocPluginPrintDOC
{
  class Crypting
  {
    internal Crypting() { }

    /// <summary>
    /// Deterministic: index and inc start from constants and update each other, so every call
    /// yields the same 64 characters.
    /// </summary>
    string Text()
    {
      char[] ch = new char[64];
      int index = 37;
      int inc = 101;

      for (int i = 0; i < 64; i++)
      {
        ch[i] = (char)((32) + (index * index + index + inc + 17) % 32);
        index += (inc * 2) % (361 - 30);
        inc += (index * 2) % (150 - 17);
      }

      string s = new string(ch);
      return s;
    }

    internal string Crypt(string s)
    {
      return Encrypt(s, Text());
    }

    internal string Decrypt(string s)
    {
      return Decrypt(s, Text());
    }

    private byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
    {
      MemoryStream ms = new MemoryStream();
      if (ms == null)
        return null;


      Rijndael alg = Rijndael.Create();
      alg.Key = Key;
      alg.IV = IV;

      CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
      cs.Write(clearData, 0, clearData.Length);
      // Closing flushes the final padded block into ms, and ToArray still works after the stream
      // is closed.
      cs.Close();

      byte[] encryptedData = ms.ToArray();

      return encryptedData;
    }

    private byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
    {
      MemoryStream ms = new MemoryStream();
      Rijndael alg = Rijndael.Create();

      alg.Key = Key;
      alg.IV = IV;

      CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);

      cs.Write(cipherData, 0, cipherData.Length);
      // Close also checks the padding, so a wrong key or damaged input can throw
      // CryptographicException here.
      cs.Close();

      byte[] decryptedData = ms.ToArray();

      return decryptedData;
    }

    private string Encrypt(string clearText, string Password)
    {
      byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
      byte[] s = new byte[13] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, s);

      // The first 32 derived bytes form the key and the next 16 the IV, and Decrypt requests them
      // in the same order to get the same pair.
      byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
      if (encryptedData == null)
        return "";

      return Convert.ToBase64String(encryptedData);
    }

    private string Decrypt(string cipherText, string Password)
    {
      // Throws FormatException on text that is not valid Base64.
      byte[] cipherBytes = Convert.FromBase64String(cipherText);
      byte[] s = new byte[13] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, s);
      byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

      return System.Text.Encoding.Unicode.GetString(decryptedData);
    }
  }
}
