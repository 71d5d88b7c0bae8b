/*
 * Tracks the player's hit points and ends the level by loading a scene one second after a
 * transition starts. Touching a layer-12 trigger finishes the level. Each layer-11 trigger or
 * collision costs one health, sets the player's velocity to a quarter of the hitter's and shakes
 * the camera. At zero health, nextLevelID becomes levelID, so the current level reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    public int health = 1;
    public int levelID;
    public int nextLevelID;

    /// <summary>
    /// -1 means no level end is pending; a positive value counts down toward loading.
    /// </summary>
    float levelEndTimer = -1f;

    public Animator transitionCircle;
    public Animator cameraShake;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(levelEndTimer > 0)
        {
            levelEndTimer -= Time.deltaTime;
        }

        // The load fires once the timer crosses below zero. For example, 0.01 minus a 0.02 frame
        // gives -0.01, which lies within (-1, 0].
        if(levelEndTimer <= 0 && levelEndTimer > -1)
        {
            Debug.Log("Changing Scene?");
            SceneManager.LoadScene(nextLevelID);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 12)
        {
            transitionCircle.SetTrigger("End");
            levelEndTimer = 1;
        }

        if(collision.gameObject.layer == 11)
        {
            health -= 1;
            GetComponent<Rigidbody2D>().velocity = collision.GetComponent<Rigidbody2D>().velocity * 0.25f;
            cameraShake.SetTrigger("Shot");

            // Only the hit that brings health exactly to 0 restarts the level.
            if (health == 0)
            {
                nextLevelID = levelID;
                transitionCircle.SetTrigger("End");
                levelEndTimer = 1;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 11)
        {
            health -= 1;
            GetComponent<Rigidbody2D>().velocity = collision.gameObject.GetComponent<Rigidbody2D>().velocity * 0.25f;
            cameraShake.SetTrigger("Shot");

            if(health == 0)
            {
                nextLevelID = levelID;
                transitionCircle.SetTrigger("End");
                levelEndTimer = 1;
            }
        }
    }
}
