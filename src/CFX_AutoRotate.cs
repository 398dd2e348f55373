using UnityEngine;


/// <summary>
/// Rotation is in degrees per second, applied in the chosen space.
/// </summary>
public class CFX_AutoRotate : MonoBehaviour
{

    public Vector3 rotation;
    public Space space = Space.Self;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
