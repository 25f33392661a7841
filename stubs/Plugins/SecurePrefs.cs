// Stand-in for the SecurePrefs plug-in (an encrypted PlayerPrefs wrapper): it keeps the same keys in
// PlayerPrefs, plainly. A missing key reads as 0, 0f or "".
using UnityEngine;

public static class SecurePrefs
{
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }

	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }

	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

	public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }

	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }

	public static string GetString(string key) { return PlayerPrefs.GetString(key); }

	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
}
