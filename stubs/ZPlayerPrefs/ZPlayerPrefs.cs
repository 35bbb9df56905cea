// Stand-in for the ZPlayerPrefs encrypted-PlayerPrefs script: keys hashed and values AES-encrypted with a key from password and salt (written from the game's calls).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
	private static byte[] s_AesKey;
	private static byte[] s_HashKey;

	public static void Initialize(string password, string salt)
	{
		byte[] saltBytes = SHA256.HashData(Encoding.UTF8.GetBytes(salt));
		byte[] derived = Rfc2898DeriveBytes.Pbkdf2(password, saltBytes, 10000, HashAlgorithmName.SHA256, 64);
		s_AesKey = derived[..32];
		s_HashKey = derived[32..];
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(HashedKey(key));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string hashed = HashedKey(key);
		if (!PlayerPrefs.HasKey(hashed))
		{
			return defaultValue;
		}
		byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(hashed));
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_AesKey;
			byte[] plain = aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
			return int.Parse(Encoding.UTF8.GetString(plain), CultureInfo.InvariantCulture);
		}
	}

	public static void SetInt(string key, int value)
	{
		byte[] iv = RandomNumberGenerator.GetBytes(16);
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_AesKey;
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value.ToString(CultureInfo.InvariantCulture)), iv);
			byte[] data = new byte[iv.Length + cipher.Length];
			iv.CopyTo(data, 0);
			cipher.CopyTo(data, iv.Length);
			PlayerPrefs.SetString(HashedKey(key), Convert.ToBase64String(data));
		}
	}

	private static string HashedKey(string key)
	{
		return Convert.ToBase64String(HMACSHA256.HashData(s_HashKey, Encoding.UTF8.GetBytes(key)));
	}
}
