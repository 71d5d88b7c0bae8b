/*
 * Moves an object between its starting position and origin plus relativeMove, depending on a
 * generator's power value. Power 2 drives it toward the offset; any other value returns it home.
 * The sound plays on each frame where the power differs from the previous frame's.
 */
using UnityEngine;

public class MovingPart : MonoBehaviour
{
    Animator anim;
    public float moveSpeed = 1f;

    public Vector2 relativeMove;
    public GeneratorScript powerSource;

    Vector2 origin;

    /// <summary>
    /// This starts at 0, so a generator at any nonzero power on the first frame also plays the
    /// sound.
    /// </summary>
    int lastFramePower = 0;

    AudioSource sound;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        sound = GetComponent<AudioSource>();
        // The start position is captured once, and both targets are measured from it.
        origin = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("Power", powerSource.power);
        if (powerSource.power == 2)
        {
            transform.position = Vector2.MoveTowards(transform.position, origin + relativeMove, moveSpeed * Time.deltaTime);
            if(lastFramePower != powerSource.power && sound != null)
            {
                sound.Play();
            }
        }
        else
        {
            transform.position = Vector2.MoveTowards(transform.position, origin, moveSpeed * Time.deltaTime);
            if(lastFramePower != powerSource.power && sound != null)
            {
                sound.Play();
            }
        }

        lastFramePower = powerSource.power;
    }
}
