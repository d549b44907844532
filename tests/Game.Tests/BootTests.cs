/*
 * Saves settings to storage, resets them, then boots from the splash scene and checks that the
 * saved values are read back and still hold after the change to the title scene.
 */
using Example;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void SplashReachesTitleWithSavedSettings()
	{
		Assert.False(Storage.AutosaveExists); // creates the Save folder, as the title screen does
		Settings.Music = false;
		Settings.Sound = true;
		Settings.Clownshoes = true;
		Storage.SaveSettings();
		Settings.SetDefaults();

		Load("Splash");
		Assert.False(Settings.Music);
		Assert.True(Settings.Clownshoes);
		Run("wait 9");
		Assert.Equal("Splash", ActiveScene);
		Run("wait 1");

		Assert.Equal("Title", ActiveScene);
		Assert.Contains("sound: Audio/Sounds/intro-official", Log.ToString());
		Assert.False(Settings.Music);
		Assert.True(Settings.Clownshoes);
	}
}
