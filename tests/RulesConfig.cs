// Config's tuning figures, read through the scramble Init applies.
using Xunit;

[Collection("Rules")]
public class ConfigRules
{
	public ConfigRules()
	{
		RulesGame.Up();
	}

	[Fact]
	public void UpgradePricesGrowWithLevelAndRebirths()
	{
		// Mom distance prices are 120 at level 0 and 480 at level 3, four times the first.
		Assert.Equal(120, Config.GetMomDistanceLvPrice(0));
		Assert.Equal(480, Config.GetMomDistanceLvPrice(3));
		Assert.Equal(25, Config.GetLvPrice(0, 0));
		Assert.Equal(100, Config.GetLvPrice(2, 1));
	}

	[Fact]
	public void SpeedAndDampingGrowLinearlyWithBaseAndLevel()
	{
		Assert.Equal(4.5, Config.GetSpeedValue(0, 0), 4);
		Assert.Equal(6.0, Config.GetSpeedValue(1, 4), 4);
		Assert.Equal(4.0, Config.GetDampingValue(0, 0), 4);
		// The damping figures fit a base plus level times the step: 4.0 + 5 × 0.4 = 6.0.
		Assert.Equal(6.0, Config.GetDampingValue(0, 5), 4);
		Assert.Equal(0.3, Config.GetLvSpeedValue(), 4);
		Assert.Equal(0.4, Config.GetLvDampingValue(), 4);
	}
}
