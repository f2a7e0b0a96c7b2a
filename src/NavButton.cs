/*
 * Holds a flag, true at first, that tutorial tests expect to be cleared and restored.
 */
using UnityEngine;
using System;

[Serializable]

public class NavButton : MonoBehaviour
{
	public bool Visible = true;
}
