/*
 * Rejects every raycast, so pointer input passes through this element.
 */
using UnityEngine;

public class DisableInputUIElement : MonoBehaviour, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
