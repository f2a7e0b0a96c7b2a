/*
 * xUnit tests that build the example scene through Program and drive it with the stub engine's
 * frames, taps and keys. They check the tutorial pop-up, its texts, the wrecking ball and the
 * splash screen. They share static state (prefs, scene, time scale, language), so parallel runs
 * are turned off and each test starts from a reset.
 */
using UnityEngine;
using System;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit creates a new instance for every test, so this reset runs before each one.
	/// Language.useLang is outside Engine.Reset, so it is reset here.
	/// </summary>
	public GameTests ()
	{
		Engine.Reset();
		Language.useLang = LanguageCode._EN;
		Program.SavedGame();
	}
	
	/// <summary>
	/// If no object has that name, this throws NullReferenceException.
	/// </summary>
	static T Find<T> (String name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	
	/// <summary>
	/// Leaves Awake uncalled, so a test can change Inspector values first.
	/// </summary>
	static TutorialPopUp Build (bool levelSelect)
	{
		Program.Build(levelSelect);
		return Find<TutorialPopUp>("Tutorial");
	}
	
	static TutorialPopUp Scene (bool levelSelect)
	{
		TutorialPopUp tutorial = Build(levelSelect);
		Program.Call("Awake");
		Program.Call("Start");
		return tutorial;
	}
	
	/// <summary>
	/// Twenty frames at 0.05 seconds make one second of scaled time, and after that the pop-up
	/// object must be gone.
	/// </summary>
	static void Resume ()
	{
		for (int i = 0; i < 20; i++) Program.Frame();
		Assert.Null(GameObject.Find("Tutorial"));
	}
	
	[Fact]
	public void TutorialPausesAndTapResumes ()
	{
		TutorialPopUp tutorial = Scene(false);
		tutorial.OnTriggerEnter();
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameObject.Find("TutorialBGTop").renderer.enabled);
		Assert.Same(tutorial.TutorialMaterial, GameObject.Find("TutorialScreen").renderer.material);
		Assert.Equal("HOW TO PLAY", tutorial.TitleText.text);
		// 0.16 is a fifth of the saved MusicVolume of 0.8, checked to four decimal places.
		Assert.Equal(0.16f, Camera.main.audio.volume, 4);
		Assert.Equal(0, Find<GUITexture>("ThumbStickBG").color.a);
		Assert.False(tutorial.PauseButton.active);
		
		Engine.Tap(1000, 700);
		Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("TutorialScreen").renderer.enabled);
		Assert.Equal(String.Empty, tutorial.DescriptionText2.text);
		Assert.Equal(0.8f, Camera.main.audio.volume);
		Assert.Equal(0.5f, Find<GUITexture>("ThumbStickBG").color.a);
		Assert.True(tutorial.PauseButton.active);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
	}
	
	[Fact]
	public void LevelSelectTutorialHidesBackButtonAndClearsPref ()
	{
		Scene(true).OnTriggerEnter();
		NavButton back = Find<NavButton>("Button_Back");
		Assert.False(back.Visible);
		Engine.Tap(1000, 700);
		Resume();
		Assert.True(back.Visible);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
	}
	
	[Fact]
	public void TriggerNeedsPrefAndActive ()
	{
		TutorialPopUp tutorial = Scene(false);
		// The first call is made with the pref at 0 and the second with Active false. The asserts
		// expect neither to pause the game.
		PlayerPrefs.SetInt("Tutorial", 0);
		tutorial.OnTriggerEnter();
		tutorial.Active = false;
		PlayerPrefs.SetInt("Tutorial", 1);
		tutorial.OnTriggerEnter();
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("TutorialScreen").renderer.enabled);
	}
	
	[Fact]
	public void KeyResumesThroughLevelManager ()
	{
		TutorialPopUp tutorial = Scene(false);
		tutorial.OnTriggerEnter();
		// KeyPressed is private, so it is read by reflection.
		FieldInfo pressed = typeof(TutorialPopUp).GetField("KeyPressed", BindingFlags.NonPublic | BindingFlags.Instance);
		Input.anyKeyDown = true;
		// This reaches LevelManager.Update, which sends KeyPadEntry to the pop-up that registered
		// with it.
		Program.Call("Update");
		Assert.Equal(1, Time.timeScale);
		Assert.True((bool)pressed.GetValue(tutorial));
		// With the time scale back at 1, 0.15 seconds is not enough to clear the flag, but 0.2
		// seconds in total is.
		Engine.Frame(0.15f);
		Assert.True((bool)pressed.GetValue(tutorial));
		Engine.Frame(0.05f);
		Assert.False((bool)pressed.GetValue(tutorial));
		Resume();
		Assert.True(tutorial.PauseButton.active);
	}
	
	/// <summary>
	/// The cases expect German text under _DE, English for number 5, an empty title under _SV, and
	/// the Inspector Title for number 6. The text scale is 1 for German and 0.85 otherwise.
	/// </summary>
	[Theory]
	[InlineData(LanguageCode._DE, 1, "SPIELANLEITUNG", 1f)]
	[InlineData(LanguageCode._EN, 5, "ENERGY SHIELD", 0.85f)]
	[InlineData(LanguageCode._SV, 1, "", 0.85f)]
	[InlineData(LanguageCode._EN, 6, "Inspector", 0.85f)]
	public void TextByNumberAndLanguage (LanguageCode language, int number, String title, float scale)
	{
		TutorialPopUp tutorial = Build(false);
		Language.useLang = language;
		tutorial.TutorialNumber = number;
		tutorial.Title = "Inspector";
		Program.Call("Awake");
		tutorial.PauseGame();
		Assert.Equal(title, tutorial.TitleText.text);
		Assert.Equal(scale, tutorial.DescriptionText1.transform.localScale.x);
		Assert.Equal(scale, tutorial.DescriptionText2.transform.localScale.x);
	}
	
	/// <summary>
	/// The film is expected only when PlayVideo is set and the Tutorial pref is 1. The screen then
	/// turns to the way the device is held.
	/// </summary>
	[Theory]
	[InlineData(true, 1, DeviceOrientation.LandscapeRight, "Intro.mp4", ScreenOrientation.LandscapeRight)]
	[InlineData(true, 1, DeviceOrientation.LandscapeLeft, "Intro.mp4", ScreenOrientation.LandscapeLeft)]
	[InlineData(true, 2, DeviceOrientation.LandscapeRight, null, ScreenOrientation.Unknown)]
	[InlineData(false, 1, DeviceOrientation.LandscapeRight, null, ScreenOrientation.Unknown)]
	public void TutorialFilm (bool playVideo, int pref, DeviceOrientation held, String film, ScreenOrientation turned)
	{
		TutorialPopUp tutorial = Build(false);
		tutorial.PlayVideo = playVideo;
		tutorial.VideoName = "Intro.mp4";
		PlayerPrefs.SetInt("Tutorial", pref);
		Input.deviceOrientation = held;
		Program.Call("Awake");
		Assert.Equal(film, iPhoneUtils.lastMovie);
		Assert.Equal(turned, Screen.orientation);
	}
	
	[Fact]
	public void ScreenHidesAtAwakeAndFollowsCamera ()
	{
		Program.Build(false);
		TutorialPopUpScreen screen = Find<TutorialPopUpScreen>("TutorialScreen");
		screen.TitleText.text = "old";
		// Awake is called here directly, so only the screen runs it.
		screen.Awake();
		Assert.False(screen.renderer.enabled);
		Assert.False(screen.TutorialBGBottom.renderer.enabled);
		Assert.Equal(String.Empty, screen.TitleText.text);
		screen.Start();
		Assert.Same(Camera.main.transform, screen.transform.parent);
	}
	
	[Theory]
	[InlineData(-1, 1)]
	[InlineData(9, -1)]
	public void WreckingBallHurtsPlayer (float playerX, int direction)
	{
		Scene(false);
		WreckingBall ball = Find<WreckingBall>("WreckingBall");
		Assert.Equal(WrapMode.Loop, ball.AnimatedObject.animation.wrapMode);
		ball.DamageAmount = 3;
		LevelManager.playerTransform.position = new Vector3(playerX, 0, 0);
		ball.OnTriggerEnter(Find<Collider>("Player"));
		Assert.Equal(direction, PlayerControl.HitDirection);
		Assert.Equal(7, Find<PlayerControl>("Player").Health);
		
		GameObject bolt = new GameObject("Bolt");
		bolt.tag = "PlayerProjectile";
		ball.OnTriggerEnter(bolt.AddComponent<Collider>());
		Assert.Null(GameObject.Find("Bolt"));
		// An untagged collider that is not the player is expected to be left alone and to do no
		// damage.
		GameObject rock = new GameObject("Rock");
		ball.OnTriggerEnter(rock.AddComponent<Collider>());
		Assert.NotNull(GameObject.Find("Rock"));
		Assert.Equal(7, Find<PlayerControl>("Player").Health);
	}
	
	[Fact]
	public void SplashPlaysIntroOnceAndLoadsLevel ()
	{
		levelsplashload splash = new GameObject("Splash").AddComponent<levelsplashload>();
		PlayerPrefs.SetInt("MusicStartTime", 5);
		// MusicStartTime is expected to be cleared. Level 2 is expected to load, which matches
		// LevelLoadDoor.currentLevel as set by SavedGame.
		splash.Start();
		Assert.Equal("Final_Intro.mp4", iPhoneUtils.lastMovie);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicStartTime"));
		Assert.Equal(2, Application.loadedLevel);
		iPhoneUtils.lastMovie = null;
		// A second Start is expected to play no film, and neither is a third after IntroVideo and
		// the level name are changed.
		splash.Start();
		Assert.Null(iPhoneUtils.lastMovie);
		
		PlayerPrefs.SetInt("IntroVideo", 1);
		LevelLoadDoor.LevelToLoadName = "LEVEL 1-2";
		splash.Start();
		Assert.Null(iPhoneUtils.lastMovie);
	}
}
