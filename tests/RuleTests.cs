/*
 * Calls DataManager's formula methods directly after starting on saved progress, and checks that
 * one experience gain can carry over several levels.
 */
using Xunit;

public class RuleTests : Play {
	[Fact]
	public void Formulas() {
		Start("Reborn Count", "3", "Wood Extractor", "1");
		DataManager data = Find<DataManager>();
		// These values come from a start with three rebirths and a level 1 Wood Extractor saved.
		Assert.Equal(33L, data.GetPickAxeDPC(1));
		Assert.Equal(72L, data.GetPickAxeDPC(2));
		Assert.Equal(25L, data.GetPickAxePrice(1));
		Assert.Equal(100L, data.GetPickAxePrice(2));
		AutomateTool tool = data.GetToolByName("Wood Extractor");
		Assert.Equal(200L, tool.GetDPS(2));
		Assert.Equal(330L, tool.GetPrice(1));
		Assert.Equal(3300L, tool.GetPrice(10));
		// Tool lookup needs the exact name, so the lowercase one finds nothing.
		Assert.Null(data.GetToolByName("wood extractor"));
		Assert.Equal(10L, data.GetLevelMaxExperience(0));
		Assert.Equal(110L, data.GetLevelMaxExperience(1));
		Assert.Equal(410L, data.GetLevelMaxExperience(2));
		// Three rebirths: +30%, and 1 DPC * 1.3 truncates to 1.
		Assert.Equal("REBIRTH 3  /  DPC & DPS BONUS 30%", data.rebornText.text);
		Shows("Stats: DPC 1  /  DPS 130");
	}

	[Fact]
	public void SeveralLevelUpsFromOneGain() {
		Start();
		DataManager data = Find<DataManager>();
		// A gain of 10 fills level 0's 10 and shows a full bar without leveling. Then 115 more
		// covers levels 0 and 1, 10 + 110, leaving 5 of level 2's 410, drawn as 12.317073 of 1010,
		// with one LEVELING event for each level gained.
		data.Leveling(10L);
		Shows("Level: LEVEL 0", "Experience bar: 1010 of 1010, skin: Default, decorations: ");
		data.Leveling(115L);
		Shows("Level: LEVEL 2", "Experience bar: 12.317073 of 1010, skin: Default, decorations: ");
		string printed = Printed();
		Assert.Contains("Analytics: event LEVELING / 1 / ", printed);
		Assert.Contains("Analytics: event LEVELING / 2 / ", printed);
	}
}
