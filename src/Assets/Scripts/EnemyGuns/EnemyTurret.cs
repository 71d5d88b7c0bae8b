/*
 * Turns the turret's moving part toward the Player-tagged object every frame and fires a bullet
 * every 3 seconds. It does both only while such an object exists. The spawned bullet aims itself
 * from the player's position at spawn time, not from the barrel's rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTurret : MonoBehaviour
{
    [Header("Turret parts")]
    public GameObject movingPart;
    public GameObject bullet;
    public GameObject endOfBarrell;

    [Header("Player")]
    public GameObject player;
    Vector3 direction;
    bool canShoot = true;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            
            direction = player.transform.position - movingPart.transform.position;
            direction.Normalize();
            // Atan2 gives the direction's angle in degrees. Subtracting 180 turns the part so that
            // its local negative x axis faces the player. For example, a player straight above
            // gives 90 - 180 = -90.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 180;
            movingPart.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            if (canShoot)
            {
                Instantiate(bullet, endOfBarrell.transform.position, Quaternion.identity);
                canShoot = false;
                // The coroutine, started by name, sets canShoot back to true after 3 seconds.
                StartCoroutine("ShootPlayer");
            }
        }
        
    }

    IEnumerator ShootPlayer()
    {
        yield return new WaitForSeconds(3f);
        canShoot = true;
    }
}
