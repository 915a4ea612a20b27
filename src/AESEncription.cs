using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Keyed hashes for the server requests (the "HMAC" header) and for the products XML check:
/// HMAC-SHA256 of the UTF-8 data with the UTF-8 key.
/// </summary>
public static class AESEncription
{
    public static byte[] GetHash(string data, string key)
    {
        return new HMACSHA256(Encoding.UTF8.GetBytes(key)).ComputeHash(Encoding.UTF8.GetBytes(data));
    }

    /// <summary>
    /// The same hash as lower-case hex text.
    /// </summary>
    public static string GetHashString(string data, string key)
    {
        return BitConverter.ToString(GetHash(data, key)).Replace("-", "").ToLower();
    }
}
