/*
 * Runs a catch mini-game. Clicks play a mining animation, and diamonds or skulls spawn every
 * second. Round state such as score, spawn counter and game-over lives in static fields of
 * FallingDiamond, which are reset on entry and on Restart. At game over the score is saved and a
 * reward is computed as that percentage of the stored diamonds. The reward is banked on Restart or
 * when leaving for the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Adventure1Controller : MonoBehaviour {
	public StorageManager storageManager;
	public GAManager gaManager;

	public static readonly string KEY_SCORE = "ADVENTURE_1_SCORE";


	public Transform loadingPanel;

	public Text score;
	public Text diamondCountText;
    public Transform gameoverPanel;
	public Text gameoverScore;
	public Text gameoverDiamonds;
	public AudioSource audioSource;
	public AudioClip clickSound;
	public AudioClip miningSound;

	public FallingDiamond fallingDiamond;

	public Animator animator;
	private int lastScore;
	private long diamondCount;
	private long gainedDiamonds;


	void Start() {
		gaManager.StartAdventure1View ();
		// UpdateScore replaces this text once FallingDiamond.score differs from lastScore.
		Invoke ("DisplayRule", 2f);
		// Spawning starts after 3 seconds and repeats every second. Each call returns early after
		// game over.
		InvokeRepeating ("GenerateFallingDiamond", 3f, 1f);
		animator.speed = 2f;
		gainedDiamonds = 0L;
		lastScore = 0;
		LoadDiamondCount ();
		// FallingDiamond keeps static state that would otherwise carry over from an earlier visit.
		FallingDiamond.Reset ();
	}

	public void Restart() {
		FallingDiamond.Reset ();
		gameoverPanel.gameObject.SetActive (false);
		score.text = "+ 0%";
		// Banks the last round's reward and then zeroes it, so BackToMainPage cannot add it again.
		this.diamondCount += this.gainedDiamonds;
		this.gainedDiamonds = 0L;
		storageManager.SaveLong (DataManager.DIAMOND_COUNT, this.diamondCount);
		this.diamondCountText.text = string.Empty + NumberFormatter.format(this.diamondCount);
	}

	private void LoadDiamondCount () {
		diamondCount = storageManager.LoadLong (DataManager.DIAMOND_COUNT);
		diamondCountText.text = string.Empty + NumberFormatter.format(diamondCount);
	}

	public void DisplayRule() {
		score.fontSize = 60;
		score.text = "Catch those diamonds!";
	}
	
	void Update() {
		CheckClick ();
		UpdateScore ();
		UpdateGameOverPanel ();
	}

	private void UpdateGameOverPanel () {
		// The activeSelf check makes this block run once per game over, until Restart hides the
		// panel.
		if (FallingDiamond.gameOver && !gameoverPanel.gameObject.activeSelf) {
			gameoverPanel.gameObject.SetActive(true);
			storageManager.SaveLong(KEY_SCORE, FallingDiamond.score);
			gaManager.SendAdventure1ScoreEvent(FallingDiamond.score);
			gameoverScore.text = "Score: +" + FallingDiamond.score + "%";
			// For example, 1,000 held diamonds and a score of 25 give (long)(1000 * 0.25) = 250.
			gainedDiamonds = (long) (diamondCount * (FallingDiamond.score * 0.01f));
			gameoverDiamonds.text = NumberFormatter.format(gainedDiamonds) + " Diamonds";
		}
	}

	private void UpdateScore () {
		if (lastScore != FallingDiamond.score) {
			score.fontSize = 80;
			score.text = "+ " + FallingDiamond.score + "%";
		}
	}

	private void CheckClick () {
		if (Input.GetMouseButtonDown (0)) {
			if (FallingDiamond.gameOver) {
				return;
			}
			animator.SetTrigger ("Mining");
			audioSource.PlayOneShot(miningSound);
		}
	}

	public void BackToMainPage() {
		audioSource.PlayOneShot (clickSound);
		loadingPanel.gameObject.SetActive (true);
		SceneManager.LoadScene ("Game", LoadSceneMode.Single);
		// Adds only a reward that Restart has not already banked.
		if (gainedDiamonds > 0L) {
			diamondCount += gainedDiamonds;
			storageManager.SaveLong(DataManager.DIAMOND_COUNT, diamondCount);
		}
	}

	public void GenerateFallingDiamond() {
		if (FallingDiamond.gameOver) {
			return;
		}

		
		// The integer Random.Range excludes its maximum. Below a counter of 20 exactly one diamond
		// drops; at 45, maxDrops is 4 and 1 to 3 drop.
		int maxDrops = 2 + FallingDiamond.counter / 20;
		int drops = Random.Range(1, maxDrops);
		for (int i = 0; i < drops; i++) {
            FallingDiamond d = (FallingDiamond) Instantiate(this.fallingDiamond, this.fallingDiamond.transform.position, Quaternion.identity);
			int number = Random.Range(0, 100);
			// Values 71 to 99, 29 of the 100, turn a drop into a skull once counter exceeds 10.
			if (number > 70 && FallingDiamond.counter > 10) {
				d.SwitchToSkull();
			}
		}
	}
}
