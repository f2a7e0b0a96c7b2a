/*
 * Shows a tutorial panel when something enters this object's trigger and freezes game time until
 * the player presses a resume button. Awake picks the localized texts for TutorialNumber and may
 * play a video. Start caches the screen size and any level-select navigation buttons.
 * OnTriggerEnter runs PauseGame, which shows the panel, dims the music and hides the other
 * controls. ResumeLevel, started from the OnGUI button or KeyPadEntry, undoes all of that and then
 * destroys this object. The PlayerPrefs key named by PrefFile decides whether the video plays and
 * whether the popup appears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
	
public class TutorialPopUp : MonoBehaviour
{

	/// <summary>
	/// Turns the popup off entirely when false: OnTriggerEnter checks it before pausing.
	/// </summary>
	public bool Active = true;
	public GameObject PauseButton;
	public GameObject TutorialScreen;
	public GameObject TutorialBG;
	public GameObject TutorialBGTop;
	public GameObject TutorialBGBottom;
	public TextMesh TitleText;
	public TextMesh DescriptionText1;
	public TextMesh DescriptionText2;
	public Material TutorialMaterial;
	public Texture2D fadeOutTexture;
	public GUIStyle customResume;
	public GUIStyle customActive;
	public String Title;
	public String Description1;
	public String Description2;
	public String PrefFile = "Tutorial";
	public bool PlayVideo;
	public String VideoName;
	public int TutorialNumber;
	
	/// <summary>
	/// Set by PauseGame and cleared by ResumeLevel; OnGUI draws the resume button only while it is
	/// true.
	/// </summary>
	private bool gamePaused;
	private GUITexture JoystickOverlay;
	
	private float ScreenWidth;
	private float ScreenHeight;
	private float ButtonSize;

	private GameObject BackButton;
	private GameObject WorldNextButton;
	private GameObject WorldPreviousButton;
	private GameObject RunTimeScripts;
   
   private bool ButtonActive = true;
   private bool KeyPressed;
	
	public void Awake ()
	{
		JoystickOverlay = GameObject.Find("ThumbStickBG").GetComponent<GUITexture>();
		RunTimeScripts = GameObject.Find("RunTimeScripts");
		
		if (PlayVideo == true && PlayerPrefs.GetInt(PrefFile) == 1)
		{
         // Sets the screen orientation to whichever landscape side the device is held in before
         // the full-screen movie starts.
         if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft) Screen.orientation = ScreenOrientation.LandscapeLeft;
         if (Input.deviceOrientation == DeviceOrientation.LandscapeRight &&  Screen.orientation != ScreenOrientation.LandscapeRight) Screen.orientation = ScreenOrientation.LandscapeRight;
			iPhoneUtils.PlayMovie(VideoName, Color.black, iPhoneMovieControlMode.Hidden);
		}
		
		if (TutorialNumber == 1) Title = Language.Get("HOWTOPLAY");
		if (TutorialNumber == 1) Description1 = Language.Get("THUMSTICKMOVE");
		if (TutorialNumber == 1) Description2 = Language.Get("BUTTONJUMPSHOOT");

		if (TutorialNumber == 2) Title = Language.Get("WALLJUMP");
		if (TutorialNumber == 2) Description1 = Language.Get("JUMPONWALLS");
		if (TutorialNumber == 2) Description2 = Language.Get("TOSKATEUP");
		
		if (TutorialNumber == 3) Title = Language.Get("HOVERPLAY");
		if (TutorialNumber == 3) Description1 = Language.Get("HOLDDOWNJUMP");
		if (TutorialNumber == 3) Description2 = Language.Get("HOVERSHORTTIME");

		if (TutorialNumber == 4) Title = Language.Get("LEVELSELECT");
		if (TutorialNumber == 4) Description1 = Language.Get("FINISHLEVEL");
		if (TutorialNumber == 4) Description2 = Language.Get("UNLOCKTHENEXT");

		if (TutorialNumber == 5) Title = Language.Get("ENERGYSHIELD");
		if (TutorialNumber == 5) Description1 = Language.Get("HOLDDOWNGREEN");
		if (TutorialNumber == 5) Description2 = Language.Get("TOSHIELD");
		
		// Every language except _DE gets the two description lines narrowed to 85% of their width,
		// for example an x scale of 1.0 becomes 0.85.
		if (Language.useLang != LanguageCode._DE)
		{
			Vector3 scale1 = DescriptionText1.transform.localScale;
			scale1.x = scale1.x * 0.85f;
			DescriptionText1.transform.localScale = scale1;
			Vector3 scale2 = DescriptionText2.transform.localScale;
			scale2.x = scale2.x * 0.85f;
			DescriptionText2.transform.localScale = scale2;
		}
		
		//Title Check
		if (Language.useLang == LanguageCode._SV || Language.useLang == LanguageCode._PT || Language.useLang == LanguageCode._FI || Language.useLang == LanguageCode._NL)
		{
			// For these four languages all three strings are cleared, so the panel opens with no
			// text.
			Title = String.Empty;
			Description1 = String.Empty;
			Description2 = String.Empty;
		}
	}
	
	public void Start ()
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		// The resume button is a square 15% of the screen width; on a 960-pixel-wide screen it is
		// 144 pixels.
		ButtonSize = ScreenWidth * 0.15f;
		
		if (LevelManager.LevelSelectScreen)
		{
			BackButton = GameObject.Find("Button_Back");
			// These stay null when not found, so PauseGame and ResumeLevel check them before use;
			// BackButton is used only when LevelSelectScreen is true.
			if (GameObject.Find("GUI_WorldNext") != null) WorldNextButton = GameObject.Find("GUI_WorldNext");
			if (GameObject.Find("GUI_WorldPrevious") != null) WorldPreviousButton = GameObject.Find("GUI_WorldPrevious");
		}
	}
	
	public void OnTriggerEnter ()
	{
		// A key value of 0 (set by ResumeLevel on the level select screen) stops the popup from
		// appearing again.
		if (Active == true && PlayerPrefs.GetInt(PrefFile) > 0)
		{
			Time.timeScale = 0.0f;
			PauseGame();
			RunTimeScripts.SendMessage("TutorialPopUp", gameObject);
		}
	}
	
	//https://docs.unity3d.com/Documentation/ScriptReference/GUI.Button.html
	public void OnGUI ()
	{
		if (gamePaused == true)
		{
         if (GUI.Button(new Rect(ScreenWidth * 1.0f - ButtonSize, ScreenHeight * 1.0f - ButtonSize, ButtonSize, ButtonSize), String.Empty, customResume)) StartCoroutine (ResumeLevel());
         // While KeyPressed is set, a second button in the customActive style is drawn over the
         // same bottom-right square to show it pressed.
         if (KeyPressed) GUI.Button(new Rect(ScreenWidth * 1.0f - ButtonSize, ScreenHeight * 1.0f - ButtonSize, ButtonSize, ButtonSize), String.Empty, customActive);
		}
	}
   
   public IEnumerator KeyPadEntry () {
      KeyPressed = true;
      // StartCoroutine runs ResumeLevel up to its first yield, so time scale is already 1 and the
      // 0.2 second wait below can pass.
      StartCoroutine (ResumeLevel());
      yield return new WaitForSeconds (0.2f);
      KeyPressed = false;
   }
	
	public void PauseGame ()
	{
		Time.timeScale = 0;
		gamePaused = true;
		// Music plays at 20% of the saved volume while paused, for example 0.5 becomes 0.1.
		Camera.main.audio.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
		audio.Play();
         if (JoystickOverlay != null)
         {
            Color overlayColor = JoystickOverlay.color;
            overlayColor.a = 0;
            JoystickOverlay.color = overlayColor;
         }
		
		//Set Pause Button Active False
		PauseButton.active = false;
		
		//Set Pause Menu
		TutorialScreen.renderer.enabled = true;
		TutorialBG.renderer.enabled = true;
		TutorialBGTop.renderer.enabled = true;
		TutorialBGBottom.renderer.enabled = true;
		TutorialScreen.renderer.material = TutorialMaterial;
		TitleText.text = Title;
		DescriptionText1.text = Description1;
		DescriptionText2.text = Description2;
		
		if (LevelManager.LevelSelectScreen) BackButton.GetComponent<NavButton>().Visible = false;
		if (WorldNextButton != null) WorldNextButton.GetComponent<NavButton>().Visible = false;
		if (WorldPreviousButton != null) WorldPreviousButton.GetComponent<NavButton>().Visible = false;
	}
	
	public IEnumerator ResumeLevel ()
	{ 
		// WaitForSeconds counts scaled time, so time scale must be restored before waiting or the
		// coroutine would stall at time scale 0.
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.2f);
		gamePaused = false;
		
		//Set Valure of On Screen Controls
		if (PlayerPrefs.GetInt("KeyPadVisible") == 0 && JoystickOverlay != null)
		{
			Color overlayColor = JoystickOverlay.color;
			// The thumbstick overlay comes back at twice the saved ButtonVisible value, for
			// example 0.3 gives alpha 0.6, unless the key pad is the visible control.
			overlayColor.a = PlayerPrefs.GetFloat("ButtonVisible") * 2;
			JoystickOverlay.color = overlayColor;
		}
		
		audio.Play();
		Camera.main.audio.volume = 1f * PlayerPrefs.GetFloat("MusicVolume");
		
		//Set Pause Button Active True
		PauseButton.active = true;
		
		//Set Pause Menu
		TutorialScreen.renderer.enabled = false;
		TutorialBG.renderer.enabled = false;
		TutorialBGTop.renderer.enabled = false;
		TutorialBGBottom.renderer.enabled = false;
		TitleText.text = String.Empty;
		DescriptionText1.text = String.Empty;
		DescriptionText2.text = String.Empty;
		
		if (LevelManager.LevelSelectScreen) BackButton.GetComponent<NavButton>().Visible = true;
		if (WorldNextButton != null) WorldNextButton.GetComponent<NavButton>().Visible = true;
		if (WorldPreviousButton != null) WorldPreviousButton.GetComponent<NavButton>().Visible = true;
		
		if (LevelManager.LevelSelectScreen) PlayerPrefs.SetInt(PrefFile, 0);
		yield return new WaitForSeconds (0.25f);
		// Destroying the object removes both the trigger and the GUI.
		Destroy(gameObject);
	}
}
