/*
 * Holds the tutorial texts in English and German, keyed by a shared set of names. Get picks the
 * table from the static useLang.
 */
using System;
using System.Collections.Generic;

[Serializable]
public enum LanguageCode {
	_EN,
	_DE,
	_SV,
	_PT,
	_FI,
	_NL
}

[Serializable]

public class Language
{
	/// <summary>
	/// As a static enum field, it starts at _EN, the member with value 0, until it is set.
	/// </summary>
	public static LanguageCode useLang;
	
	private static Dictionary<String, String> english = new Dictionary<String, String> {
		{ "HOWTOPLAY", "HOW TO PLAY" },
		{ "THUMSTICKMOVE", "Move with the thumbstick" },
		{ "BUTTONJUMPSHOOT", "Jump and shoot with the buttons" },
		{ "WALLJUMP", "WALL JUMP" },
		{ "JUMPONWALLS", "Jump against walls" },
		{ "TOSKATEUP", "to skate up them" },
		{ "HOVERPLAY", "HOVER" },
		{ "HOLDDOWNJUMP", "Hold down jump" },
		{ "HOVERSHORTTIME", "to hover for a short time" },
		{ "LEVELSELECT", "LEVEL SELECT" },
		{ "FINISHLEVEL", "Finish a level" },
		{ "UNLOCKTHENEXT", "to unlock the next one" },
		{ "ENERGYSHIELD", "ENERGY SHIELD" },
		{ "HOLDDOWNGREEN", "Hold down the green button" },
		{ "TOSHIELD", "to raise your shield" }
	};
	
	/// <summary>
	/// The German table uses the same keys as the English one. Where a text runs on into a second
	/// key, the first part ends with a comma.
	/// </summary>
	private static Dictionary<String, String> german = new Dictionary<String, String> {
		{ "HOWTOPLAY", "SPIELANLEITUNG" },
		{ "THUMSTICKMOVE", "Mit dem Stick bewegen" },
		{ "BUTTONJUMPSHOOT", "Mit den Tasten springen und schießen" },
		{ "WALLJUMP", "WANDSPRUNG" },
		{ "JUMPONWALLS", "Springe gegen Wände," },
		{ "TOSKATEUP", "um an ihnen hochzufahren" },
		{ "HOVERPLAY", "SCHWEBEN" },
		{ "HOLDDOWNJUMP", "Halte Springen gedrückt," },
		{ "HOVERSHORTTIME", "um kurz zu schweben" },
		{ "LEVELSELECT", "LEVELAUSWAHL" },
		{ "FINISHLEVEL", "Schließe ein Level ab," },
		{ "UNLOCKTHENEXT", "um das nächste freizuschalten" },
		{ "ENERGYSHIELD", "ENERGIESCHILD" },
		{ "HOLDDOWNGREEN", "Halte den grünen Knopf gedrückt," },
		{ "TOSHIELD", "um den Schild zu heben" }
	};
	
	// German has its own table; every other language gets the English text.
	public static String Get (String key)
	{
		// The dictionary indexer throws KeyNotFoundException for a key missing from the chosen
		// table and ArgumentNullException for a null key.
		return (useLang == LanguageCode._DE ? german : english)[key];
	}
}
