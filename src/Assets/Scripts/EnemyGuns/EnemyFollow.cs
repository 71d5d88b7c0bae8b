using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    [Header("Player")]
    public GameObject player;
    [Header("EnemyFollow Stats")]
    public float health = 1f;
    public float speed = 8f;
    float step;



    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Chases only within 6 units of the player; the distance is measured in 3D, so a Z
        // difference counts.
        if ((player.transform.position - transform.position).magnitude <= 6f){
            FollowPlayer();
        }
    }

    void FollowPlayer()
    {
        step = speed * Time.deltaTime;

        // MoveTowards never overshoots; at 8 speed and 60 fps it moves about 0.13 units per frame.
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, step);
    }
}
