/*
 * Acts as the engine's host for one level. Build makes the scene's objects and sets their
 * Inspector values, and records every script added through Add in a shared list. Call then runs a
 * named method on each recorded script by reflection, and Frame runs Update, then OnGUI, then one
 * step of the stub engine. Start wipes the engine, writes the saved game, builds the scene, calls
 * Awake before Start and then enters the tutorial trigger; Main prints what several such runs
 * leave behind.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Does the engine's part: builds a level's scene in code, wakes its scripts and plays it.
public static class Program
{
	/// <summary>
	/// Only scripts added through Add are kept here, so only they receive Awake, Start, Update and
	/// OnGUI; components added with AddComponent directly, such as the camera or text meshes, never
	/// do.
	/// </summary>
	static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	
	static GameObject Make (String name, String tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		return o;
	}
	
	/// <summary>
	/// The new() constraint matches the stub's AddComponent, which creates the component with its
	/// parameterless constructor.
	/// </summary>
	static T Add<T> (GameObject o) where T : MonoBehaviour, new()
	{
		T script = o.AddComponent<T>();
		scripts.Add(script);
		return script;
	}
	
	static TextMesh Text (String name) { return Make(name).AddComponent<TextMesh>(); }
	
	/// <summary>
	/// The Renderer lets scripts show or hide the object, and lets callers read that through
	/// renderer.enabled.
	/// </summary>
	static GameObject Shown (String name)
	{
		GameObject o = Make(name);
		o.AddComponent<Renderer>();
		return o;
	}
	
	// The objects of a level's scene, or of the level select screen, with their Inspector values.
	public static void Build (bool levelSelect)
	{
		// Engine.Reset empties the scene but not this list, so without clearing it the scripts of
		// an earlier build would still be called.
		scripts.Clear();
		// A tap at (1000, 700), as Main sends, lies inside this 1024 by 768 screen.
		Screen.width = 1024;
		Screen.height = 768;
		GameObject cam = Make("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		Make("ThumbStickBG").AddComponent<GUITexture>();
		// LevelManager's Awake finds the player by its "Player" tag, so the player has to exist
		// before Call("Awake"), though not before this line.
		Add<LevelManager>(Make("RunTimeScripts")).LevelSelect = levelSelect;
		GameObject player = Make("Player", "Player");
		Add<PlayerControl>(player).Health = 10;
		player.AddComponent<Collider>();
		if (levelSelect) Add<NavButton>(Make("Button_Back"));
		
		TutorialPopUpScreen screen = Add<TutorialPopUpScreen>(Shown("TutorialScreen"));
		screen.TutorialBG = Shown("TutorialBG");
		screen.TutorialBGTop = Shown("TutorialBGTop");
		screen.TutorialBGBottom = Shown("TutorialBGBottom");
		screen.TitleText = Text("TitleText");
		screen.DescriptionText1 = Text("DescriptionText1");
		screen.DescriptionText2 = Text("DescriptionText2");
		
		GameObject trigger = Make("Tutorial");
		trigger.AddComponent<AudioSource>();
		TutorialPopUp tutorial = Add<TutorialPopUp>(trigger);
		// In this scene the level select screen gets tutorial number 4 and a level gets number 1.
		tutorial.TutorialNumber = levelSelect ? 4 : 1;
		tutorial.PauseButton = Make("PauseButton");
		// The trigger is given the very objects made for the screen, so both scripts change one
		// shared set of backgrounds and texts.
		tutorial.TutorialScreen = screen.gameObject;
		tutorial.TutorialBG = screen.TutorialBG;
		tutorial.TutorialBGTop = screen.TutorialBGTop;
		tutorial.TutorialBGBottom = screen.TutorialBGBottom;
		tutorial.TitleText = screen.TitleText;
		tutorial.DescriptionText1 = screen.DescriptionText1;
		tutorial.DescriptionText2 = screen.DescriptionText2;
		tutorial.TutorialMaterial = new Material();
		
		WreckingBall ball = Add<WreckingBall>(Make("WreckingBall"));
		ball.transform.position = new Vector3(5, 0, 0);
		ball.AnimatedObject = Make("AnimatedObject");
		ball.AnimatedObject.AddComponent<Animation>();
	}
	
	// Calls a method, such as Awake or Update, on every script still in the scene.
	public static void Call (String method)
	{
		// The loop walks over a copy of the list. A destroyed object compares equal to null in the
		// stub, so scripts on destroyed objects are skipped. GetMethod finds public methods only,
		// the ?. skips scripts that lack the method, and the null argument list fits only
		// parameterless methods. Any returned value, such as a coroutine, is dropped and not
		// started.
		foreach (MonoBehaviour script in scripts.ToArray())
			if (script.gameObject != null) script.GetType().GetMethod(method)?.Invoke(script, null);
	}
	
	// One frame of a twentieth of a second.
	public static void Frame ()
	{
		// A tap stays pending until Engine.Frame clears it, so GUI buttons drawn in OnGUI can see
		// a tap only during the first frame after it is sent. Engine time grows by 0.05 times the
		// time scale, so no time passes while the scale is 0.
		Call("Update");
		Call("OnGUI");
		Engine.Frame(0.05f);
	}
	
	// What the saved game holds when the level starts.
	public static void SavedGame ()
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0.8f);
		PlayerPrefs.SetFloat("ButtonVisible", 0.25f);
		PlayerPrefs.SetInt("KeyPadVisible", 0);
		PlayerPrefs.SetInt("IntroVideo", 1);
		LevelLoadDoor.LevelToLoadName = "LEVEL 1-1";
		LevelLoadDoor.currentLevel = 2;
	}
	
	/// <summary>
	/// The steps run in this order: first a clean engine, then the prefs, then the objects, and
	/// only then Awake before Start, so each stage sees what the earlier one left.
	/// </summary>
	static void Start (bool levelSelect)
	{
		Engine.Reset();
		SavedGame();
		Build(levelSelect);
		Call("Awake");
		Call("Start");
		// OnTriggerEnter is called directly, without a collider, to act as the player walking into
		// the trigger.
		GameObject.Find("Tutorial").GetComponent<TutorialPopUp>().OnTriggerEnter();
	}
	
	static void WaitForResume ()
	{
		// The loop runs at most 20 frames, one second at full time scale. It stops early once the
		// "Tutorial" object is gone, because Destroy removes it from the scene and Find then gives
		// null.
		for (int i = 0; i < 20 && GameObject.Find("Tutorial") != null; i++) Frame();
	}
	
	static String Texts ()
	{
		TutorialPopUpScreen screen = GameObject.Find("TutorialScreen").GetComponent<TutorialPopUpScreen>();
		return "'" + screen.TitleText.text + "' '" + screen.DescriptionText1.text + "' '" + screen.DescriptionText2.text + "'";
	}
	
	public static void Main ()
	{
		Start(false);
		Console.WriteLine("1. tutorial entered: time scale " + Time.timeScale + ", texts " + Texts() + ", music " + Camera.main.audio.volume + ", screen shown " + GameObject.Find("TutorialScreen").renderer.enabled);
		
		Engine.Tap(1000, 700);
		WaitForResume();
		Console.WriteLine("2. resume tapped: time scale " + Time.timeScale + ", texts " + Texts() + ", music " + Camera.main.audio.volume + ", overlay alpha " + GameObject.Find("ThumbStickBG").GetComponent<GUITexture>().color.a + ", pop-up gone " + (GameObject.Find("Tutorial") == null));
		
		Start(true);
		NavButton back = GameObject.Find("Button_Back").GetComponent<NavButton>();
		Console.Write("3. level select tutorial: '" + GameObject.Find("TitleText").GetComponent<TextMesh>().text + "', back button shown " + back.Visible);
		// The key stays down for a single frame. LevelManager.Update, run by Frame, sends
		// KeyPadEntry to the pop-up it was handed and forgets it. Setting the flag back keeps
		// later frames from sending it again.
		Input.anyKeyDown = true;
		Frame();
		Input.anyKeyDown = false;
		WaitForResume();
		Console.WriteLine(", after a key " + back.Visible + ", Tutorial pref " + PlayerPrefs.GetInt("Tutorial"));
		
		WreckingBall ball = GameObject.Find("WreckingBall").GetComponent<WreckingBall>();
		ball.OnTriggerEnter(LevelManager.player.GetComponent<Collider>());
		// This object is tagged "PlayerProjectile", unlike the player's own collider that the ball
		// is given just before.
		GameObject bolt = Make("Bolt", "PlayerProjectile");
		ball.OnTriggerEnter(bolt.AddComponent<Collider>());
		Console.WriteLine("4. wrecking ball: hit direction " + PlayerControl.HitDirection + ", health " + LevelManager.player.GetComponent<PlayerControl>().Health + ", projectile destroyed " + (GameObject.Find("Bolt") == null));
		
		// levelsplashload was not added through Add, so Call never reaches it and its Start has to
		// be called by hand.
		Make("Splash").AddComponent<levelsplashload>().Start();
		Console.WriteLine("5. splash screen: film " + iPhoneUtils.lastMovie + ", level " + Application.loadedLevel + ", IntroVideo pref " + PlayerPrefs.GetInt("IntroVideo"));
	}
}
