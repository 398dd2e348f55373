using UnityEngine;

/// <summary>
/// Theme colours exported by the startup scene and shared by all scenes. Alpha 0 means no colour
/// is set, so the parts keep their own.
/// </summary>
public static class UIColors {

	public static Color32 button_color;
	public static Color32 flat_button_color;
	public static Color32 label_color;
	public static Color32 exit_button_color;
	public static Color32 grid_button_color;
}
