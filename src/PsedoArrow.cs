/*
 * Stores its starting rotation in orientation on Awake and exposes isRotating, which
 * RopeGenerator.Fire clears.
 */
using UnityEngine;

public class PsedoArrow : MonoBehaviour
{
    public Quaternion orientation;
    public bool isRotating = true;
    public float speed = 3.2f;

    void Awake()
    {
        orientation = transform.rotation;
    }

    void Update()
    {
        if(isRotating)
        {

        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Building")
        {
        }
    }
}
