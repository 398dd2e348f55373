/*
 * Sets a random starting orientation, then moves the object along its local axis at speed units
 * per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity;
    Vector3 dir;
    public float speed = 30f;
    public Vector3 rotation = Vector3.forward;

    public Vector3 axis = Vector3.forward;

    void Start()
    {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        // Multiplies each component, so the default forward mask keeps only the random Z angle.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
