using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. Secure strings are AES-encrypted with a key derived from the
/// secret each call passes, and stored as base64 (16 bytes of IV, then the cipher text). A secure
/// string never written reads as its first-run default below, or "" when it has none.
/// </summary>
public static class DataBase
{
    public enum Keys
    {
        LevelsStatus, LevelTimeStatue, CurrentLevel, LastTempLevel,
        MapTutorial_1, MapTutorial_2, MainMenuTutorial, LevelTutorial1, LevelTutorial2, LevelTutorial3,
        BuySpecialOffer, GiveRate, Share, Username, username2, Email, Coins, Diamonds, XMLHash, FarmCost,
        ActiveCar, Active_Car_Level_Capacity, Active_CaR_Level_Speed,
        ActiveHeli, Active_Heli_Level_Capacity, Active_Heli_Level_Speed,
        ActiveRepositoryLevel, ActiveBuilderLevel, ActivePlantsLevel, ActiveProductionLevel
    }

    /// <summary>
    /// First-run values of the keys that callers parse or compare before anything writes them.
    /// LevelsStatus, LevelTimeStatue, FactoryLevel and username2 stay "": DataBaseInitialize
    /// checks them for empty, and writes the first three when they are.
    /// </summary>
    static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
    {
        { "CurrentLevel", "0" },            // no level finished: the map opens level 1
        { "BuySpecialOffer", "0" }, { "GiveRate", "0" }, { "Share", "0" },
        { "Username", "-1" }, { "Email", "-1" }, // not registered
        { "Coins", "200" }, { "Diamonds", "10" },
        { "FarmCost", "20" },              // farm 1 costs 20, farm 2 costs 30 (ImplantManager2)
        { "ActiveCar", "1" }, { "Active_Car_Level_Capacity", "1" }, { "Active_CaR_Level_Speed", "1" },
        { "ActiveHeli", "1" }, { "Active_Heli_Level_Capacity", "1" }, { "Active_Heli_Level_Speed", "1" },
        { "ActiveRepositoryLevel", "1" }, { "ActiveBuilderLevel", "1" }, { "ActivePlantsLevel", "1" }, { "ActiveProductionLevel", "1" },
    };

    public static string GetSecureString(Keys key, string secret)
    {
        return GetSecureString(key.ToString(), secret);
    }

    public static string GetSecureString(string key, string secret)
    {
        string value;
        if (!PlayerPrefs.HasKey(key))
            return Defaults.TryGetValue(key, out value) ? value : string.Empty;
        byte[] stored = Convert.FromBase64String(PlayerPrefs.GetString(key));
        byte[] iv = new byte[16];
        Array.Copy(stored, iv, 16);
        using (Aes aes = Aes.Create())
        using (ICryptoTransform decryptor = aes.CreateDecryptor(SecretKey(secret), iv))
        {
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(stored, 16, stored.Length - 16));
        }
    }

    public static void SetSecureString(Keys key, string value, string secret)
    {
        SetSecureString(key.ToString(), value, secret);
    }

    public static void SetSecureString(string key, string value, string secret)
    {
        byte[] plain = Encoding.UTF8.GetBytes(value);
        using (Aes aes = Aes.Create())
        using (ICryptoTransform encryptor = aes.CreateEncryptor(SecretKey(secret), aes.IV))
        {
            byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            byte[] stored = new byte[16 + cipher.Length];
            aes.IV.CopyTo(stored, 0);
            cipher.CopyTo(stored, 16);
            PlayerPrefs.SetString(key, Convert.ToBase64String(stored));
        }
    }

    public static int GetInt(Keys key)
    {
        return PlayerPrefs.GetInt(key.ToString());
    }

    public static void SetInt(Keys key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
    }

    public static void SaveDataBase()
    {
        PlayerPrefs.Save();
    }

    static byte[] SecretKey(string secret)
    {
        return SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(secret));
    }
}
