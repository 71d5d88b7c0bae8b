using UnityEngine;

public class GeneratorScript : MonoBehaviour
{
    Animator anim;
    Destructable dest;
    public int power;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        dest = GetComponent<Destructable>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetInteger("Health", dest.health);

        // Health 3 gives power 2, the only value MovingPart treats as powered.
        power = dest.health - 1;
    }
}
