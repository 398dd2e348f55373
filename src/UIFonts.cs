/*
 * Holds three shared font slots, each with a size that starts at 40; fonts start null until set.
 */
using UnityEngine;

public static class UIFonts {

	public static Font FontDefault;
	public static int FontSizeDefault = 40;

	public static Font FontSelected;
	public static int FontSizeSelected = 40;

	public static Font FontAlternative;
	public static int FontSizeAlternative = 40;
}
