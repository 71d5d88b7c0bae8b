/*
 * Slides an enemy horizontally toward the player's x position while keeping its own height. It
 * does this only while the player is within 6 units, a distance that includes vertical separation.
 */
using UnityEngine;

public class EnemyGroundedFollow : MonoBehaviour
{
    [Header("Player")]
    public GameObject player;
    Rigidbody2D playerRb;
    Vector2 playerPos;
    Vector2 pos;

    Vector2 targetXPos;

    [Header("EnemyGroundedFollow")]
    public float speed = 8f;
    public float health = 1f;
    Rigidbody2D rb;
    float rbSpeed;
    Animator animator;
    float step;

    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        playerRb = player.GetComponent<Rigidbody2D>();
        rbSpeed = rb.velocity.magnitude;
    }

    // Update is called once per frame
    void Update()
    {
        if ((player.transform.position - transform.position).magnitude <= 6f){
            FollowPlayerX();
        }
    }
    
    void FollowPlayerX()
    {
        playerPos = player.transform.position;
        step = speed * Time.deltaTime;
        // Holding the enemy's own y limits the chase to the x axis. For example, a player at (4,2)
        // and an enemy at (0,0) give a target of (4,0).
        targetXPos = new Vector2(playerPos.x, transform.position.y);

        transform.position = Vector2.MoveTowards(transform.position, targetXPos, step);
        // The animator's Velocity parameter is set from the player's rigidbody speed.
        animator.SetFloat("Velocity", playerRb.velocity.magnitude);
    }   
}
