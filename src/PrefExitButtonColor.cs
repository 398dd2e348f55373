/*
 * At start, tints the Image with UIColors.exit_button_color unless that color's alpha is zero.
 */
using UnityEngine;

public class PrefExitButtonColor : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (UIColors.exit_button_color.a != 0)
        {
            GetComponent<UnityEngine.UI.Image>().color = UIColors.exit_button_color;
        }
    }
}
