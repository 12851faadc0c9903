/*
 * Fires bursts from BoundaryController's second enemy-bolt pool, one bolt every 0.3 seconds. The
 * enemy's movement is paused through enemyController.ismove until the burst ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBolt_ : MonoBehaviour {
    public GameObject shot;
    public Transform shotSpawn;
    public float fireRate;
    public float delay;
    public EnemyController enemyController;
    BoundaryController boundary;
    // Use this for initialization
    void Start()
    {
        fireRate = 1.5f;
        boundary = GameObject.FindWithTag("Boundary").GetComponent<BoundaryController>();
    }

    IEnumerator Fire(int value)
    {
        enemyController.ismove = false;
        for (int i = 0; i < value; i++)
        {
            boundary.enemyBoltPool[1].GetObjFromPool(shotSpawn.position, shotSpawn.rotation, 1);
            GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(0.3f);
        }
        enemyController.ismove = true;
    }

    // Update is called once per frame
    void Update()
    {
        fireRate -= Time.deltaTime;
        if (fireRate <= 0 && !GameController.gameOver)
        {
            // Integer Random.Range excludes the upper bound, so a burst has 1 to 3 bolts. The
            // 3-second countdown restarts when a burst starts, and a burst lasts at most 0.9
            // seconds, so it ends before the next one begins.
            StartCoroutine(Fire(Random.Range(1, 4)));
            
            fireRate = 3f;
        }
    }
}
