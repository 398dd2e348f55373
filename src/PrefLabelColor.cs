/*
 * At start, tints the Image with UIColors.label_color unless its alpha is zero.
 */
using UnityEngine;

public class PrefLabelColor : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        if (UIColors.label_color.a != 0)
        {
            GetComponent<UnityEngine.UI.Image>().color = UIColors.label_color;    
        }
    }
}
