/*
 * Fires a projectile in a straight line at where the Player-tagged object stood when the bullet
 * spawned. It does not home in. Velocity is reset every frame to that fixed direction, and the
 * bullet removes itself on touching a trigger tagged Player or Wall.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject player;
    float speed = 13f;
    float step;

    Vector2 lastPlayerPos;
    Vector2 pos;
    Vector2 direction;
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
        pos = transform.position;
        lastPlayerPos = player.transform.position;
        direction = (lastPlayerPos - pos);
        direction.Normalize();
        // Points the bullet's local right axis along its flight path.
        transform.right = direction;
    }

    // Update is called once per frame
    void Update()
    {
        step = speed * Time.deltaTime;

        rb.velocity = direction.normalized * speed;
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
