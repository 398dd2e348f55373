using UnityEngine;

public class Demo2 : MonoBehaviour
{
    // Called every Update() and Event while this component is enabled, unlike Start() and Awake() which are called once, before the Update().
    void OnGUI()
    {
        // Fixed 200 by 22 pixel rect, 5 pixels from the top-left corner.
        GUI.Label(new Rect(5, 5, 200, 22), "Hello scene 2");
    }
}
