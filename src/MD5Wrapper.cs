/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as 32 lowercase hexadecimal
 * characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[NotConvertedAttribute]
[NotRenamedAttribute]
public static class MD5Wrapper {

    [NotRenamedAttribute]
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        byte[] hashBytes = md5.ComputeHash(bytes);
        md5.Clear();

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte is padded to two digits, so 0x0a becomes "0a" rather than "a", and 16
            // bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
