using UnityEngine;

/// <summary>
/// Saves progress in PlayerPrefs. A key never saved reads as 0, "" and false.
/// </summary>
public class StorageManager : MonoBehaviour {

	public long LoadLong(string key) {
		long value;
		long.TryParse(PlayerPrefs.GetString(key), out value);
		return value;
	}

	public void SaveLong(string key, long value) {
		PlayerPrefs.SetString(key, value.ToString());
	}

	public string LoadString(string key) {
		return PlayerPrefs.GetString(key);
	}

	public void SaveString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}

	public bool LoadBool(string key) {
		return LoadLong(key) == 1L;
	}

	public void SaveBool(string key, bool value) {
		SaveLong(key, value ? 1L : 0L);
	}
}
