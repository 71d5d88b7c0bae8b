/*
 * Launches a pellet along its right axis and counts down to its removal, fading and shrinking it
 * during the last second. Hitting anything not on layer 8 slows the pellet and disables its trail
 * and collider. It also sets the timer to 1, so the fade begins at once.
 */
using UnityEngine;

public class RepairPellet : MonoBehaviour
{
    public bool isRepair;
    public float bulletVelocity = 10f;
    public float bulletDespawnTime = 1f;
    float despawnTimer = 3f;
    SpriteRenderer sr;
    TrailRenderer tr;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        tr = GetComponent<TrailRenderer>();
        // bulletDespawnTime replaces the field's initial 3.
        despawnTimer = bulletDespawnTime;
        GetComponent<Rigidbody2D>().velocity = transform.right * bulletVelocity;
    }

    // Update is called once per frame
    void Update()
    {
        despawnTimer -= Time.deltaTime;

        if(despawnTimer < 0)
        {
            Destroy(gameObject);
        }

        // Alpha falls by 1 per second and scale by 0.5 per second. For example, a pellet at full
        // alpha becomes fully transparent after one second.
        if(despawnTimer <= 1)
        {
            Color newColor = sr.color;
            newColor.a -= 1 * Time.deltaTime;
            sr.color = newColor;
            transform.localScale -= Vector3.one * Time.deltaTime * 0.5f ;
        }
    }

    void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.layer != 8)
        {
            GetComponent<Rigidbody2D>().velocity /= 4f;
            despawnTimer = 1f;
            tr.emitting = false;
            GetComponent<BoxCollider2D>().enabled = false;

            // The sprite takes the trail's start colour at full alpha, so the fade begins from
            // that colour.
            Color color = tr.startColor;
            color.a = 1f;
            sr.color = color;

        }
    }
}
