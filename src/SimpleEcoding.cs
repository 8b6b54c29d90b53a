/*
 * XOR-masks strings against a repeating key and wraps the result in Base64; because XOR undoes
 * itself, one byte routine both encodes and decodes. Encode and Decode use Key, which holds fresh
 * random bytes each run, while Encrypt and Decrypt take a caller's key as UTF-8.
 */
using UnityEngine;
using System.Security;
using System.Text;
using System.Security.Cryptography;
using System;

public class SimpleEcoding
{
    public static Byte[] Key = System.Guid.NewGuid().ToByteArray();

    public SimpleEcoding()
    {
    }

    public static string Encode(string value)
    {
        var bytes = Encode(System.Text.Encoding.UTF8.GetBytes(value), Key);
        return Convert.ToBase64String(bytes);
    }

    public static string Decode(string value)
    {
        // Throws FormatException when the text is not valid Base64.
        Byte[] check = Convert.FromBase64String(value);
        var decrupted = Encode(check, Key);
        return System.Text.Encoding.UTF8.GetString(decrupted);
    }

    public static string Encrypt(string value, string key)
    {
        var bytes = Encode(System.Text.Encoding.UTF8.GetBytes(value), System.Text.Encoding.UTF8.GetBytes(key));
        return Convert.ToBase64String(bytes);
    }

    public static string Decrypt(string value, string key)
    {
        Byte[] check = Convert.FromBase64String(value);
        var decrupted = Encode(check, System.Text.Encoding.UTF8.GetBytes(key));
        return System.Text.Encoding.UTF8.GetString(decrupted);
    }

    static byte[] Encode(byte[] bytes, byte[] key)
    {
        int keyIndex = 0;
        for (int i = 0; i < bytes.Length; i++)
        {
            // The key repeats: with a 16-byte key, byte 16 reuses key[0]. The input array is
            // changed in place and then returned.
            bytes[i] = (byte)(bytes[i] ^ key[keyIndex]);
            keyIndex++;
            if (keyIndex == key.Length) keyIndex = 0; // wrap around key if neccessary
        }
        return bytes;
    }
}
