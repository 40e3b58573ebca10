using UnityEngine;

public class QuestManager : MonoBehaviour {
	public StorageManager storage;
	/// <summary>
	/// Each quest's progress is saved under its key.
	/// </summary>
	public string[] questKeys;

	public void ResetAllQuests() {
		foreach (string key in questKeys) {
			storage.SaveLong(key, 0L);
		}
	}
}
