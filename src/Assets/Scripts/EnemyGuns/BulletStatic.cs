/*
 * Moves a turret bullet along one of four axis directions, chosen from the z rotation of its
 * rotation pivot. The spawning turret assigns the pivot right after Instantiate, and the bullet
 * removes itself on reaching a Player or Wall trigger.
 */
using UnityEngine;

public class BulletStatic : MonoBehaviour
{
    public GameObject rotationPivot;
    public GameObject staticTurret;
    public GameObject staticTurretBody;
    float speed = 13f;
    float step;

    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        staticTurret = GameObject.FindWithTag("Static Turret");
        // Instantiate returns before Start runs, so a pivot assigned by the spawner is kept. Only
        // a bullet with no pivot falls back to the first RotationPivot-tagged object.
        if (rotationPivot == null)
        {
            rotationPivot = GameObject.FindGameObjectWithTag("RotationPivot");
        }
        Debug.Log("Rotation Pivot Z: " + rotationPivot.transform.localEulerAngles.z);
    }

    // Update is called once per frame
    void Update()
    {
        step = speed * Time.deltaTime;
        // Rounding and then taking mod 360 snaps the angle. For example, 89.7 becomes 90, and
        // 359.6 becomes 360 and then 0. Any result that is not 0, 90, 180 or 270 leaves the
        // velocity unchanged.
        int angle = Mathf.RoundToInt(rotationPivot.transform.localEulerAngles.z) % 360;

        if (angle == 0)
        {
            rb.velocity = Vector3.up * speed;
        } else if (angle == 270)
        {
            rb.velocity = Vector3.left * speed;
        }else if (angle == 90)
        {
            rb.velocity = Vector3.down * speed;
        } else if (angle == 180)
        {
            rb.velocity = Vector3.right * speed;
        }


        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player" || collision.tag == "Wall")
        {
            Debug.Log("Collided with player or wall");
            Destroy(this.gameObject);
        } 
    }

    
    
}
