/*
 * Serializable enums shared by other scripts for bullet kinds, device platforms, pickups,
 * power-ups and shader texture property names; TextureType1 has the same members as TextureType.
 */
using System;

[Serializable]
public enum BulletType {
	Single,
	Double,
	Triple,
	Cannon,
	Animated
}

[Serializable]
public enum DeviceType {
	IPhonePlayer,
	Android,
	WebPlayer
}

[Serializable]
public enum PickUpType {
	Invinsibility,
	Rocket,
	SingleBolt,
	MegaBolt,
	Hover,
	Energy,
	Gear,
	EnergyBall
}

[Serializable]
public enum PowerUpType {
	MultiBolt,
	MegaBolt,
	Energy
}

[Serializable]
public enum TextureType {
	_MainTex,
	_BumpMap,
	_LightMap,
	_Cube,
	_ParticleTexture
}

[Serializable]
public enum TextureType1 {
	_MainTex,
	_BumpMap,
	_LightMap,
	_Cube,
	_ParticleTexture
}
