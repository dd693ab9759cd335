/*
 * Spins the object one degree per frame around its z axis; rotateForward picks the direction.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public bool rotateForward = true;
    // Update is called once per frame
    void Update()
    {
        if (rotateForward)
        {
            transform.Rotate(Vector3.forward);
        }

        else
        {
            transform.Rotate(Vector3.back);
        }
    }
}
