using UnityEngine;
using UnityEngine.UI;

public class ScaleCanvas : MonoBehaviour {

	void Awake(){
	}

	void Start () {
		RectTransform MyResolution = GetComponent<RectTransform>();
		CanvasScaler MyCommonScaler = GetComponent<CanvasScaler>();

		// Only an exact 0 or 1 is switched; a blended match value stays as set. This runs once in
		// Start, so a later resize keeps whichever mode was picked.
		if(MyCommonScaler.matchWidthOrHeight == 0) // الارتفاع
		{   // fitmode is vertical
		    // & if current height < VR DP height
		    if (MyResolution.rect.height < MyCommonScaler.referenceResolution.y)
		    {   // this makes : as currnt height(menus/vr) > VR DP height(menus/vr)
		        MyCommonScaler.matchWidthOrHeight = 1; // change to horizontal
		    }
		}
		else if (MyCommonScaler.matchWidthOrHeight == 1) // العرض
		{   // fitmode is horizontal
		    // & if current width < VR DP width
		    if (MyResolution.rect.width < MyCommonScaler.referenceResolution.x)
		    {   // this makes : as currnt width(menus/vr) > VR DP width(menus/vr)
		        MyCommonScaler.matchWidthOrHeight = 0; // change to vertical
		    }
	 	}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
