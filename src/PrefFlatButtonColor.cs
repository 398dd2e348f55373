/*
 * At start, tints the Image with UIColors.flat_button_color unless that color's alpha is zero.
 */
using UnityEngine;

public class PrefFlatButtonColor : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        if( UIColors.flat_button_color.a != 0 )
        {
            GetComponent<UnityEngine.UI.Image>().color = UIColors.flat_button_color;  
        }
    }
}
