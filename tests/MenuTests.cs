/*
 * Each test loads a menu scene by index with Start, drives it with Do and Tap, and then checks
 * Application.loadedLevel, PlayerPrefs, drawn text and component state. Scene 0 leads to 1, scene
 * 1 leads to 2, and scene 8 is driven through sent messages. The Play constructor clears
 * PlayerPrefs and Engine.Quit before each test, but nothing clears them between two Start calls
 * within one test.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Splash_LoadsTheMainMenuAfterOneAndAHalfSeconds()
	{
		Start(0);
		// 1.48 s stays just under the 1.5 s delay, so the level is still 0. The next 0.04 s
		// crosses it, prints "load" and switches to level 1.
		Do("wait 1.48");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("load", Printed("wait 0.04"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_NewGameOpensTheLevelSelect()
	{
		Start(1);
		Do("frames 1");
		Tap("新游戏");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_EscapeAsksBeforeQuitting()
	{
		Start(1);
		// The Escape key only takes effect on the next frame, so one frame must run before the
		// dialog is drawn.
		Do("key Escape", "frames 1");
		Assert.True(Shows("退出..!"));
		Assert.False(Shows("新游戏"));
		Tap("取消");
		Do("frames 1");
		Assert.True(Shows("新游戏"));
		Do("key Escape", "frames 1");
		Tap("确定");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void SoundAndMusicPrefs_AreNormalised_AndEachMenuMutesFromMusicOn()
	{
		// "maybe" is neither "True" nor "False", so loading scene 1 rewrites it to "True" before
		// any frame runs, while "False" is kept.
		PlayerPrefs.SetString("SoundOn", "maybe");
		PlayerPrefs.SetString("MusicOn", "False");
		Start(1);
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Do("frames 1");
		Assert.True(Get<AudioSource>("MainMenu").mute);
		// Each tap flips its pref, so MusicOn goes False to True and SoundOn goes True to False,
		// and the source unmutes.
		Tap("音乐关");
		Tap("声音开");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.False(Get<AudioSource>("MainMenu").mute);
		// The prefs set above carry into scene 2, because only the test constructor clears them.
		Start(2);
		Do("frames 1");
		Assert.False(Get<AudioSource>("LevelSelection").mute);
		// Setting the pref directly and running one frame mutes the source, so the level selection
		// rereads MusicOn every frame.
		PlayerPrefs.SetString("MusicOn", "False");
		Do("frames 1");
		Assert.True(Get<AudioSource>("LevelSelection").mute);
		PlayerPrefs.SetString("SoundOn", "");
		Start(8);
		// An empty SoundOn is normalised to "True" again, and the MusicOff message leaves MusicOn
		// "True" with the source unmuted.
		Do("frames 1", "send MenuNGUI MusicOff");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Get<AudioSource>("MenuNGUI").mute);
	}

	[Fact]
	public void NguiMenu_ButtonsFlipMusicSwapPanelsAndPlay()
	{
		Start(8);
		// Sending MusicOn here turns music off: the pref becomes "False" and the On and Off
		// widgets swap alpha.
		Do("frames 1", "send MenuNGUI MusicOn");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal(0, Get<UIWidget>("Music-On").alpha);
		Assert.Equal(1, Get<UIWidget>("Music-Off").alpha);
		Assert.True(Get<AudioSource>("MenuNGUI").mute);
		Do("send MenuNGUI HelpGame");
		// Panels are shown with x scale 1 and hidden with 0.
		Assert.Equal(1, GameObject.Find("Panel-Help").transform.localScale.x);
		Assert.Equal(0, GameObject.Find("Main-Menu").transform.localScale.x);
		Do("key Escape", "frames 1");
		Assert.Equal(1, GameObject.Find("Panel-quit").transform.localScale.x);
		Assert.Equal(0, GameObject.Find("Panel-Help").transform.localScale.x);
		Do("send MenuNGUI noQuit");
		Assert.Equal(1, GameObject.Find("Main-Menu").transform.localScale.x);
		Assert.True(Get<AudioSource>("MenuNGUI").mute);
		Do("send MenuNGUI PlayGame", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelect_Mission1AndHome()
	{
		Start(2);
		Do("frames 1");
		Tap("GL1Tex");
		Assert.Equal(3, Application.loadedLevel);
		Start(2);
		Do("frames 1");
		// The label must match exactly, including its leading space.
		Tap(" 返回主页");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelect_LockedMissionsOpenOnlyWithTheirKey()
	{
		Start(2);
		Do("frames 1");
		Assert.False(Shows("GL2Tex"));
		// The lock is drawn but is not a button, so Tap cannot find it. Clicking inside its rect
		// leaves the scene unchanged.
		var lockRect = Engine.Drawn.Find(d => d.Text == "lockTex2").Rect;
		Do($"click {lockRect.x + 1} {lockRect.y + 1}", "frames 1");
		Assert.Equal(2, Application.loadedLevel);
		PlayerPrefs.SetInt("L2", 1);
		Do("frames 1");
		Assert.False(Shows("lockTex2"));
		// Setting only L2 unlocks mission 2, while mission 3 stays locked.
		Assert.True(Shows("lockTex3"));
		Tap("GL2Tex");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AdmobInterstitial_ShowsOnceWhenLoaded()
	{
		Start(1);
		// Three frames run, yet the ad shows just once.
		Assert.Single(Regex.Matches(Printed("frames 3"), "Admob: interstitial shown"));
	}
}
