using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void LaunchShowsSavedRecordGoldAndSettings()
	{
		PlayerPrefs.SetInt("total", 42);
		PlayerPrefs.SetInt("money", 250);
		PlayerPrefs.SetInt("music", 0);
		Start();
		Assert.Equal("42", Text("Record"));
		Assert.Equal("250", Text("GoldApples"));
		Assert.Equal("musicOff", Sprite("Music"));
		Assert.Equal("soundOn", Sprite("Sound"));
		Assert.False(Get<AudioSource>("MusicSource").isPlaying);
		Assert.Equal("swordsAc", Sprite("TabSwords"));
		Assert.Equal("start", AnalyticsServer.hits[0]["sc"]);
		Assert.Empty(EngineHost.errors);
	}
}
