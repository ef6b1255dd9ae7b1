// Tests of the settings file: saved values come back, and a missing file is reported.
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SaveThenLoadBringsTheValuesBack()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		Settings.language = Language.German;
		Settings.shadowQuality = ShadowQuality.High;
		Settings.brightness = 0.8f;
		Settings.invertMouseAxis = true;
		Settings.Save();
		Settings.Restore();
		Assert.True(Settings.Load());
		Assert.Equal(Language.German, Settings.language);
		Assert.Equal(ShadowQuality.High, Settings.shadowQuality);
		Assert.Equal(0.8f, Settings.brightness);
		Assert.True(Settings.invertMouseAxis);
	}

	[Fact]
	public void LoadWithoutFileReturnsFalse()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		Assert.False(Settings.Load());
	}
}
