/*
 * Plays the adventure round through program commands and checks how it ends and pays out, reading
 * the screen, printed lines and PlayerPrefs. Each test starts from 2000 saved diamonds, enters the
 * adventure and waits 3.1 seconds before acting. A round ends when a diamond reaches the ground or
 * a skull is tapped. Skulls that land, or that meet another falling object, vanish without ending
 * it.
 */
using UnityEngine;
using Xunit;

public class AdventureTests : Play {
	[Fact]
	public void GroundEndsRoundAndRestartBanksReward() {
		Start("Diamond Count", "2000");
		Run("adventure", "wait 3.1");
		Shows("Score: Catch those diamonds!", "Diamonds: 2,000");
		Run("tap 0");
		// One tapped diamond scores 1%, so the round pays 20 of 2000 diamonds and restart banks
		// them as 2,020.
		Shows("Score: + 1%");
		Assert.Contains("Sound: Mining", Printed());
		Assert.NotNull(Find<CFX_AutoDestructShuriken>());

		Run("wait 4");
		Shows("Game over score: Score: +1%", "Game over diamonds: 20 Diamonds");
		Assert.Empty(Object.FindObjectsOfType<FallingDiamond>());
		Assert.Equal("1", Saved(Adventure1Controller.KEY_SCORE));
		Assert.Contains("Analytics: event ADVENTURE 1 / SCORE / 1", Printed());
		Run("restart");
		Shows("Diamonds: 2,020", "Score: + 0%");
		Assert.Equal("2020", Saved(DataManager.DIAMOND_COUNT));
	}

	[Fact]
	public void TappedSkullEndsRoundAndHomeBanksReward() {
		Start("Diamond Count", "2000");
		Run("adventure", "wait 3.1", "tap 0", "wait 1");
		// Turning the first falling diamond into a skull makes the next tap land on it.
		Find<FallingDiamond>().SwitchToSkull();
		Assert.EndsWith(" skull", Program.Screen().TrimEnd());
		Run("tap 0");
		Shows("Game over score: Score: +1%", "Game over diamonds: 20 Diamonds");
		Run("home");
		Shows("Diamonds: 2,020");
		Assert.NotNull(Find<DataManager>());
	}

	[Fact]
	public void SkullsAtTheGroundOrMeetingAnotherGoWithoutGameOver() {
		Start("Diamond Count", "2000");
		Run("adventure", "wait 3.1");
		FallingDiamond skull = Find<FallingDiamond>();
		skull.SwitchToSkull();
		Run("wait 0.9");
		// Index 1 is the second falling object, moved onto the skull so the two meet.
		FallingDiamond other = Object.FindObjectsOfType<FallingDiamond>()[1];
		other.transform.position = skull.transform.position;
		Run("wait 0.1");
		Assert.Single(Object.FindObjectsOfType<FallingDiamond>(), other);

		other.SwitchToSkull();
		other.transform.position = new Vector3(0f, 0f, 0f);
		Run("wait 0.1");
		Assert.False(other.gameObject.activeInHierarchy);
		Assert.False(FallingDiamond.gameOver);
		Assert.NotNull(Find<ParticleAutoDestroy>());
	}
}
