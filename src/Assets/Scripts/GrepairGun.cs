/*
 * Aims the player's gun at the mouse and fires a pellet when the left button is released. After
 * each shot it knocks the player back opposite the aim. Each Shoot flips isRepairShot, so repair
 * and destroy pellets alternate. Each shot also starts a cooldown of fireRate seconds, during
 * which the indicator keeps the cooldown colour. Once the cooldown ends, the indicator shows which
 * pellet comes next.
 */
using UnityEngine;

public class GrepairGun : MonoBehaviour
{
    public Rigidbody2D playerRigidbody;
    public Animator playerAnimator;
    public Transform barrelEnd;

    public SpriteRenderer pelletIndicator;

    public Animator cameraShakeAnimator;

    AudioSource gunshotSource;
    public AudioClip repairShotAudio;
    public AudioClip destroyShotAudio;

    public bool canShoot = true;
    public bool isRepairShot = true;
    public Color repairIndicator;
    public Color destroyIndicator;
    public Color cooldownIndicator;
    public float fireRate = 1f;
    float fireCooldown;

    public float repairShotKnockback = -5f;
    public float destroyShotKnockback = -10f;

    public GameObject repairShot;
    public GameObject destroyShot;

    Vector2 relativeMousePos;

    // Start is called before the first frame update
    void Start()
    {
        gunshotSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(fireCooldown > 0)
        {
            fireCooldown -= Time.deltaTime;
        }

        // The non-short-circuit & evaluates both sides. While canShoot is false, no shot fires and
        // the indicator colour is left as it was.
        if(canShoot & fireCooldown <= 0)
        {
            pelletIndicator.color = isRepairShot ? repairIndicator : destroyIndicator;
            if (Input.GetMouseButtonUp(0))
            {
                // Shoot runs before the aim is recomputed below, so it uses the direction and
                // rotation from the previous frame.
                Shoot();
            }
        }


        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Normalizing makes the knockback size depend only on the shot type, not on how far away
        // the mouse is.
        relativeMousePos = mousePos - new Vector2(playerRigidbody.transform.position.x, playerRigidbody.transform.position.y);
        relativeMousePos.Normalize();
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(relativeMousePos.y, relativeMousePos.x) * Mathf.Rad2Deg);

        
    }

    void Shoot()
    {
        // The pellet takes the gun's rotation, and RepairPellet launches along that rotation's
        // right axis.
        Instantiate(isRepairShot ? repairShot : destroyShot, barrelEnd.position, transform.rotation);

        // This replaces the player's velocity. Negative knockback pushes against the aim; for
        // example, aiming right with -10 gives a velocity of (-10, 0).
        playerRigidbody.velocity = relativeMousePos * (isRepairShot ? repairShotKnockback : destroyShotKnockback);
        gunshotSource.PlayOneShot(isRepairShot ? repairShotAudio : destroyShotAudio);
        // The flip comes after the prefab, knockback and audio are chosen, so all three match the
        // shot just fired.
        isRepairShot = !isRepairShot;
        fireCooldown = fireRate;
        playerAnimator.SetTrigger("Gunshot");
        pelletIndicator.color = cooldownIndicator;
        cameraShakeAnimator.SetTrigger("Shot");
    }
}
