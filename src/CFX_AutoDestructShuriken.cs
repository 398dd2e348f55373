/*
 * Polls the attached particle system every half second and, once neither it nor its children have
 * live particles, deactivates or destroys the object depending on OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Started on each enable, so an object that was deactivated starts checking again when it
        // is re-enabled.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = this.GetComponent<ParticleSystem>();
        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {

                    this.gameObject.SetActive(false);

                }
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
