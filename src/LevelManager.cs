using UnityEngine;
using System;

[Serializable]

public class LevelManager : MonoBehaviour
{
	public static bool LevelSelectScreen;
	public static GameObject player;
	public static Transform playerTransform;
	
	// Set on the level select scene.
	public bool LevelSelect;
	
	private GameObject tutorialPopUp;
	
	public void Awake ()
	{
		LevelSelectScreen = LevelSelect;
		player = GameObject.FindWithTag("Player");
		playerTransform = player.transform;
	}
	
	// Sent by a tutorial pop-up that has paused the game, so that a key can resume it.
	public void TutorialPopUp (GameObject popUp)
	{
		tutorialPopUp = popUp;
	}
	
	public void Update ()
	{
		if (tutorialPopUp != null && Input.anyKeyDown)
		{
			tutorialPopUp.SendMessage("KeyPadEntry");
			tutorialPopUp = null;
		}
	}
}
