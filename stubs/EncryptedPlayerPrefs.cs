// Stand-in for the EncryptedPlayerPrefs plug-in: stores through PlayerPrefs, without encryption.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
}
