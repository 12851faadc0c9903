/*
 * Charges and fires a laser in a cycle. Update wraps fireRate between 0 and 2.1 and starts
 * laserCharge when it reaches 2 and no charge is running. laserCharge turns on the child
 * LaserController for 1.1 seconds, and a hit flagged on DestroyController cancels it. Otherwise it
 * sets isFire, and Update starts Fire, which checks a one-in-four roll every 0.2 seconds, stops
 * the body, spawns shot[1] and lets the enemy move again after 0.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyLaser : MonoBehaviour
{
    public GameObject[] shot;
    public Transform shotSpawn;
    public float fireRate;
    public float delay;
    public EnemyController enemyController;
    LaserController laser;
    bool isCharge;
    bool isFire;
    // Use this for initialization
    void Start()
    {
        fireRate = 1f;
        laser = gameObject.GetComponentInChildren<LaserController>();

    }

    IEnumerator Fire()
    {
        // isFire is cleared at once so Update starts only one Fire per charge.
        isFire = false;
        bool fire = false;
        while (!GameController.gameOver)
        {
            yield return new WaitForSeconds(0.2f);
            // Random.Range(1, 5) gives 1 to 4, so each check fires with a chance of one in four;
            // game over leaves the loop without firing and isCharge stays set.
            if (Random.Range(1, 5) == 1)
            {
                fire = true;
                break;
            }
        }
        if (fire)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            enemyController.ismove = false;
            Instantiate(shot[1], shotSpawn.position, shotSpawn.rotation);
            GetComponent<AudioSource>().Play();
            laser.islaser = false;
            yield return new WaitForSeconds(0.5f);
            isCharge = false;
            enemyController.ismove = true;
        }
    }

    IEnumerator laserCharge()
    {
        isCharge = true;
        laser.islaser = true;
        float timer = 0;
        while(!gameObject.GetComponent<DestroyController>().isHit)
        {
            timer += Time.deltaTime;
            if (timer > 1.1f)
            {
                isFire = true;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        if (!isFire)
        {
            isCharge = false;
            laser.islaser = false;
            gameObject.GetComponent<DestroyController>().isHit = false;
        }  
        
    }


    // Update is called once per frame
    void Update()
    {
        // fireRate counts up and wraps at 2.1, so the window from 2 to 2.1 opens every 2.1
        // seconds; isCharge blocks a new charge until the previous one is cancelled or fired.
        fireRate = Mathf.Repeat(fireRate + Time.deltaTime, 2.1f);
        if (!isCharge && fireRate >= 2f && !GameController.gameOver)
        {
            StartCoroutine(laserCharge());
        }
        if (isFire && !GameController.gameOver)
        {
            StartCoroutine(Fire());
        }
    }
}
