/*
 * Loops the animation of the swinging object. When the player touches it, the player takes
 * DamageAmount damage and gets a hit direction set from which side of the ball they are on. Player
 * projectiles that touch it are destroyed.
 */
using UnityEngine;
using System;

[Serializable]

public class WreckingBall : MonoBehaviour
{
	public GameObject AnimatedObject;
	public int DamageAmount = 2;
	
	private int HitDirection = -1;
	
	public void Start ()
	{
		AnimatedObject.animation.wrapMode = WrapMode.Loop;
		AnimatedObject.animation.Play ();
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			HitDirection = -1;
			if (LevelManager.playerTransform.position.x < transform.position.x) HitDirection = 1;
			PlayerControl.HitDirection = (int)Mathf.Sign(HitDirection);
			// Damage is sent as a negative amount, so the default of 2 sends -2.
			LevelManager.player.SendMessage ("TakeDamage", 0 - DamageAmount);
		}
		 
		if (other.gameObject.tag == "PlayerProjectile") Destroy(other.gameObject);
	}
}
