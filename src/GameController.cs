using UnityEngine;

public class GameController : MonoBehaviour {
	public DataManager dataManager;
	public Incr incr;

	/// <summary>
	/// The automatic tools pay their DPS every second, and progress is saved with it.
	/// </summary>
	void Start() {
		InvokeRepeating ("Tick", 1f, 1f);
	}

	/// <summary>
	/// Called by the mine's tap.
	/// </summary>
	public void Mine() {
		long dpc = dataManager.GetCurrentDPC ();
		dataManager.AddDiamond (dpc);
		dataManager.Leveling (dpc);
		Incr i = (Incr) Instantiate (incr, incr.transform.position, Quaternion.identity);
		i.SetText ("+" + NumberFormatter.format (dpc));
	}

	void Tick() {
		dataManager.AddDiamond (dataManager.GetCurrentDPS ());
		dataManager.SaveDiamond ();
		dataManager.SaveLevel ();
		dataManager.SaveExperience ();
	}
}
