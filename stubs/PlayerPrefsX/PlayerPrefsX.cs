// Stand-in for the community PlayerPrefsX script: bools, bool arrays, vectors and rotations kept through PlayerPrefs (written from the game's calls).
using System.Globalization;
using UnityEngine;

/// <summary>
/// Arrays, vectors and rotations are stored as plain text, '1'/'0' characters and '|'-joined
/// numbers, where PlayerPrefsX packs them into Base64 strings, so saves from one do not read back
/// in the other.
/// </summary>
public static class PlayerPrefsX
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		var chars = new char[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			chars[i] = values[i] ? '1' : '0';
		}
		PlayerPrefs.SetString(key, new string(chars));
	}

	public static bool[] GetBoolArray(string key)
	{
		string text = PlayerPrefs.GetString(key);
		var values = new bool[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			values[i] = text[i] == '1';
		}
		return values;
	}

	public static void SetVector3(string key, Vector3 value)
	{
		SetFloats(key, value.x, value.y, value.z);
	}

	public static Vector3 GetVector3(string key)
	{
		float[] f = GetFloats(key, 3);
		return f == null ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
	}

	public static void SetQuaternion(string key, Quaternion value)
	{
		SetFloats(key, value.x, value.y, value.z, value.w);
	}

	public static Quaternion GetQuaternion(string key)
	{
		float[] f = GetFloats(key, 4);
		return f == null ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]);
	}

	private static void SetFloats(string key, params float[] values)
	{
		var parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join("|", parts));
	}

	// Null when the key is missing or holds something else.
	private static float[] GetFloats(string key, int count)
	{
		string[] parts = PlayerPrefs.GetString(key).Split('|');
		if (parts.Length != count)
		{
			return null;
		}
		var values = new float[count];
		for (int i = 0; i < count; i++)
		{
			values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}
}
