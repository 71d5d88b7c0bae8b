using UnityEngine;

public class BodyRotation : MonoBehaviour
{
    public float rotationSpeed = 1f;
    public Transform gun;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Eases toward the gun's rotation each frame; Lerp clamps t at 1, so a large speed snaps
        // straight to it.
        transform.rotation = Quaternion.Lerp(transform.rotation, gun.rotation, rotationSpeed * Time.deltaTime);
    }
}
