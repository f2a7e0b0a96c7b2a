using UnityEngine;
using System;

[Serializable]

public class PlayerControl : MonoBehaviour
{
	public static int HitDirection;
	public int Health;
	
	// Damage comes as a negative amount.
	public void TakeDamage (int amount)
	{
		Health += amount;
	}
}
