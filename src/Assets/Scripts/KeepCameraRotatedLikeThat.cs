/*
 * Resets the object's world rotation to zero after all Update calls, undoing any rotation
 * inherited from a parent.
 */
using UnityEngine;

public class KeepCameraRotatedLikeThat : MonoBehaviour
{
    void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
