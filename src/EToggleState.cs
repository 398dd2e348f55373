/*
 * Three states a toggle button can be in: selected, unselected or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public enum EToggleState
{
	EToggle_Selected,
	EToggle_Unselected,
	EToggle_Disabled,
}
