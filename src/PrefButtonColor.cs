/*
 * At start, tints the Image with UIColors.button_color unless its alpha is zero.
 */
using UnityEngine;

public class PrefButtonColor : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{   
        if( UIColors.button_color.a != 0 )
        {
            GetComponent<UnityEngine.UI.Image>().color = UIColors.button_color; 
        }
	}
}
