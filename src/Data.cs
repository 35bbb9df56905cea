/*
 * Persists game state: static Data helpers store settings, weapon unlocks, attachments, difficulty
 * and spawn pose in PlayerPrefs or PlayerPrefsX under fixed keys. FileData reads and writes JSON
 * files under one base folder. JsonArray wraps arrays in an object because JsonUtility cannot
 * serialize a top-level array.
 */
using System.IO;
using UnityEngine;

public static class Data
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefsX.SetBool(key, value);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefsX.GetBool(key);
	}

	public static void SetBool(string key, bool[] values)
	{
		PlayerPrefsX.SetBoolArray(key, values);
	}

	public static bool[] GetBoolArray(string key)
	{
		return PlayerPrefsX.GetBoolArray(key);
	}

	public static string AttachmentKey(WeaponID type, WeaponUpgrade.ID upgradeID, WeaponAttachType attachType)
	{
		// Enum arguments format by name, so renaming an enum member changes the key and previously
		// saved values are no longer found.
		return string.Format(
			"{0}_{1}_{2}",
			type,
			upgradeID,
			attachType);
	}

	public static void SaveAttachment(string key, string id, bool value)
	{
		// The full key is the attachment key plus "_" and id, so SaveAttachment and LoadAttachment
		// must be given the same pair.
		key = string.Format("{0}_{1}", key, id);

		SetBool(key, value);
	}

	public static bool LoadAttachment(string key, string id)
	{
		key = string.Format("{0}_{1}", key, id);
		return GetBool(key);
	}

	public static string WeaponUnlockByLevelKey(WeaponID id)
	{
		return string.Format("WeaponUnlockedByLevel_{0}", id);
	}

	public static bool WeaponUnlocked(WeaponID id)
	{
		return GetBool(WeaponUnlockByLevelKey(id));
	}

	public static void WeaponUnlocked(WeaponID id, bool value)
	{
		SetBool(WeaponUnlockByLevelKey(id), value);
	}

	public static void FinishedTutorial(bool value)
	{
		SetBool("FinishedTutorial", value);
	}
	public static bool FinishedTutorial()
	{
		return GetBool("FinishedTutorial");
	}

	public static void ReplayingTutorial(bool value)
	{
		SetBool("ReplayingTutorial", value);
	}
	public static bool ReplayingTutorial()
	{
		return GetBool("ReplayingTutorial");
	}

	public static void LastWeapon(WeaponID value)
	{
		PlayerPrefs.SetInt("EquipedWeapon", (int)value);
	}

	public static WeaponID LastWeapon()
	{
		// PlayerPrefs.GetInt returns 0 when the key is missing, so before any save this yields the
		// WeaponID with value 0.
		return (WeaponID)PlayerPrefs.GetInt("EquipedWeapon");
	}

	public static void PlayerSpawnPoint(Vector3 position)
	{
		PlayerPrefsX.SetVector3("PlayerSpawnPoint", position);
	}

	public static Vector3 PlayerSpawnPoint()
	{
		return PlayerPrefsX.GetVector3("PlayerSpawnPoint");
	}

	public static void PlayerSpawnRotation(Quaternion rotation)
	{
		PlayerPrefsX.SetQuaternion("PlayerSpawnRotation", rotation);
	}

	public static Quaternion PlayerSpawnRotation()
	{
		return PlayerPrefsX.GetQuaternion("PlayerSpawnRotation");
	}

	public static void DifficultySelected(int difficulty)
	{
		PlayerPrefs.SetInt("DifficultySelected", difficulty);
	}

	public static int DifficultySelected()
	{
		// Returns 0 until a difficulty has been saved.
		return PlayerPrefs.GetInt("DifficultySelected");
	}
}

[System.Serializable]
public class FileData
{
	string filePath;

	public FileData(bool persistentDataPath)
	{
		if (persistentDataPath)
		{
			filePath = Application.persistentDataPath;
		}
		else
		{
			filePath = Application.dataPath;
		}
	}

	public FileData(string filePath)
	{
		this.filePath = filePath;
	}

	public FileData(string filePath, string relativePath)
	{
		// relativePath comes first: FileData("saves", "/data") points at /data/saves, while an
		// absolute filePath replaces it.
		this.filePath = Path.Combine(relativePath, filePath);
	}

	public string FilePath
	{
		get { return filePath; }
	}

	public void Save<T>(string fileName, T value)
	{
		string path = PathFromName(fileName);
		string json = JsonUtility.ToJson(value, true);
		// Overwrites any existing file at the path.
		File.WriteAllText(path, json);
	}

	public void Save<T>(string fileName, T[] value)
	{
		string path = PathFromName(fileName);
		string json = JsonArray.ToJson(value, true);
		File.WriteAllText(path, json);
	}

	public T Load<T>(string fileName)
	{
		string path = PathFromName(fileName);

		if (!File.Exists(path))
		{
			// A missing file yields default(T), which is null for class types.
			return default(T);
		}

		string json = File.ReadAllText(path);
		var data = JsonUtility.FromJson<T>(json);

		return data;
	}

	public T[] LoadArray<T>(string fileName)
	{
		string path = PathFromName(fileName);

		if (!File.Exists(path))
		{
			// Null here separates a missing file from a stored empty array.
			return null;
		}

		string json = File.ReadAllText(path);
		var data = JsonArray.FromJson<T>(json);
		return data;
	}

	public string PathFromName(string fileName)
	{
		// Adds the .json extension, so "settings" becomes base/settings.json.
		fileName = string.Format("{0}.json", fileName);
		return Path.Combine(filePath, fileName);
	}
}

public static class JsonArray
{
	public static T[] FromJson<T>(string json)
	{
		// Expects an object with an Items field, the shape that ToJson writes.
		Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
		return wrapper.Items;
	}

	public static string ToJson<T>(T[] array, bool prettyPrint)
	{
		Wrapper<T> wrapper = new Wrapper<T>();
		wrapper.Items = array;
		return JsonUtility.ToJson(wrapper, prettyPrint);
	}

	[System.Serializable]
	private class Wrapper<T>
	{
		/// <summary>
		/// This field name is the JSON key; renaming it makes existing files load without their
		/// items.
		/// </summary>
		public T[] Items;
	}
}
