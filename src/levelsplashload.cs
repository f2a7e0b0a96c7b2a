using UnityEngine;
using System;

[Serializable]

public class levelsplashload : MonoBehaviour
{
	private int timeIncrement;
	public AsyncOperation async;	
	private bool isActive = true;
	
	public void Start()
	{
      // Play intro video
      if (PlayerPrefs.GetInt("IntroVideo") > 0 && LevelLoadDoor.LevelToLoadName == "LEVEL 1-1")
      {
         // The flag is cleared before playing, so the intro video plays only once.
         PlayerPrefs.SetInt("IntroVideo", 0);
         
         if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft) Screen.orientation = ScreenOrientation.LandscapeLeft;
         if (Input.deviceOrientation == DeviceOrientation.LandscapeRight &&  Screen.orientation != ScreenOrientation.LandscapeRight) Screen.orientation = ScreenOrientation.LandscapeRight;
	 		iPhoneUtils.PlayMovie("Final_Intro.mp4", Color.black, iPhoneMovieControlMode.Hidden);
	   }
	   
	   // The music start position is reset for the level being loaded.
	   PlayerPrefs.SetInt("MusicStartTime", 0);
   
		System.GC.Collect();// (don't think this is needed) but just to make sure...
		// The level loads by LevelLoadDoor.currentLevel, while the intro check above uses
		// LevelToLoadName.
		async = Application.LoadLevelAsync(LevelLoadDoor.currentLevel); //load in the level that has been set
	}
}
