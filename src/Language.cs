/*
 * Holds language names as string constants for comparison with Localization.language;
 * LocalizationFontChange, for example, leaves labels alone only when the language equals ENGLISH
 * exactly.
 */
using UnityEngine;

public class Language  {
	public const string ENGLISH = "English";
	public const string POLISH = "Polish";
	public const string KOREAN = "Korean";
	public const string FRENCH = "French";
	public const string JAPANESE = "Japanese";
	public const string CHINESE = "Chinese";
	public const string SPANISH = "Spanish";
	public const string MEXICAN_SPANISH = "Mexican Spanish";
	public const string RUSSIAN = "Russian";

	public const string GERMAN = "German";
	public const string PORTUGUESE = "Portuguese";
	public const string PORTUGESE_BRAZIL = "Portugese (Brazil)";
	public const string ITALIAN = "Italian";
}
