// Config's tuning figures (read through the scramble Init applies) and the scramble itself.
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
		Assert.Equal(6.0, Config.GetDampingValue(0, 5), 4);
		Assert.Equal(0.3, Config.GetLvSpeedValue(), 4);
		Assert.Equal(0.4, Config.GetLvDampingValue(), 4);
	}
}

public class AntiMemoryHackRules
{
	[Fact]
	public void ScrambledValuesAreHiddenAndReadBackExactly()
	{
		foreach (int n in new[] { 0, 1, -1, 25, 120, int.MaxValue, int.MinValue })
		{
			Assert.Equal(n, CTRAntiMemoryHack.DecryptionInt(CTRAntiMemoryHack.EncryptionInt(n)));
		}
		foreach (float f in new[] { 0f, 0.3f, 4.5f, -6f, 1e-7f, float.MaxValue })
		{
			Assert.Equal(f, CTRAntiMemoryHack.DecryptionFloat(CTRAntiMemoryHack.EncryptionFloat(f)));
		}
		Assert.NotEqual(120, CTRAntiMemoryHack.EncryptionInt(120));
		Assert.NotEqual(0.3f, CTRAntiMemoryHack.EncryptionFloat(0.3f));
	}
}
