using UnityEngine;
using System;

[Serializable]

public class LevelLoadDoor : MonoBehaviour
{
	// The level that the splash screen loads, by name and by index.
	public static String LevelToLoadName;
	public static int currentLevel;
}
