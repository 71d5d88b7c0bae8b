/*
 * Counts hits on an object that switches between a repaired and a destroyed state when objects on
 * physics layer 9 strike it. A repair pellet moves health one step up toward maxHealth; any other
 * layer-9 object moves it one step down toward minHealth. The state changes only when health lands
 * exactly on 0. It then swaps the sprite, sets the collider's enabled flag and pushes health off
 * zero.
 */
using UnityEngine;

public class Destructable : MonoBehaviour
{
    public bool isRepaired = true;
    public bool canBeDestroyed = true;

    public int startHealth = 1;
    public int health = 1;
    public int maxHealth = 1;
    public int minHealth = -1;

    public bool destroyWhenDestroyed;
    public bool canBeRepaired;
    public bool collisionWhenDestroyed = false;
    public bool collisionWhenRepaired = true;

    public Sprite destroyedSprite;
    public Sprite repairedSprite;

    private SpriteRenderer sr;
    private BoxCollider2D col;

    private void Start()
    {
        health = startHealth;
        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
        // Start applies the state set in the inspector, so the sprite and collider match it before
        // any hit.
        sr.sprite = isRepaired ? repairedSprite : destroyedSprite;
        col.enabled = isRepaired ? collisionWhenRepaired : collisionWhenDestroyed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer != 9) return;

        // Every layer-9 object is expected to carry a RepairPellet, and its isRepair flag picks
        // the direction.
        bool isRepairShot = collision.gameObject.GetComponent<RepairPellet>().isRepair;
        if (isRepairShot && health < maxHealth)
        {
            health += 1;
        }else if(!isRepairShot && health > minHealth)
        {
            health -= 1;
        }

        if (health == 0)
        {
            if(isRepaired && canBeDestroyed && !isRepairShot)
            {
                // Destroy takes effect at the end of the frame, so the lines below still run.
                if (destroyWhenDestroyed) Destroy(gameObject);
                sr.sprite = destroyedSprite;
                col.enabled = collisionWhenDestroyed;
                isRepaired = false;
                // Moving health off zero means the next opposite shot must step it back through 0.
                // For example, a repair shot takes -1 to 0 and repairs the object, which resets
                // health to 1.
                health = -1;
            }
            else if (!isRepaired && canBeRepaired && isRepairShot)
            {
                sr.sprite = repairedSprite;
                col.enabled = collisionWhenRepaired;
                isRepaired = true;
                health = 1;
            }
        }
    }
}
