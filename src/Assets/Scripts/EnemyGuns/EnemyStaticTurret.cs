/*
 * Spawns a bullet at the barrel end on a fixed cycle. It hands each bullet the turret's rotation
 * pivot, so the bullet can choose its direction from the pivot's angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyStaticTurret : MonoBehaviour
{
    [Header("Turret parts")]
    public GameObject endOfBarrell;
    public GameObject bullet;

    public GameObject rotationPivot;
    public GameObject turretSection;

    bool canShoot = true;

    //Turret Stats
    [Header("Turret Stats")]
    public float health = 2f;

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
            {
                Instantiate(bullet, endOfBarrell.transform.position, Quaternion.identity).GetComponent<BulletStatic>().rotationPivot = rotationPivot;
                // canShoot stays false until ShootPlayer's 2.625-second wait ends, so at most one
                // bullet is spawned per interval.
                canShoot = false;
                StartCoroutine("ShootPlayer");
            }
    } 

    IEnumerator ShootPlayer()
    {
        yield return new WaitForSeconds(2.625f);
        canShoot = true;
    }
}
