/*
 * Fires a bolt from BoundaryController's first enemy-bolt pool at shotSpawn every 1.5 seconds
 * while the game is not over, playing the attached AudioSource with each shot. fireRate works as a
 * countdown and is overwritten in Start and after each shot.
 */
using UnityEngine;

public class EnemyBolt : MonoBehaviour {
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate;
	public float delay;
	public GameController gamecontroller;
    BoundaryController boundary;
    // Use this for initialization
    void Start()
    {
        fireRate = 1.5f;
        gamecontroller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        boundary = GameObject.FindWithTag("Boundary").GetComponent<BoundaryController>();
    }

    void Fire()
    {
        boundary.enemyBoltPool[0].GetObjFromPool(shotSpawn.position, shotSpawn.rotation, 2);

        GetComponent<AudioSource>().Play();
    }

	// Update is called once per frame
	void Update () {
		fireRate -= Time.deltaTime;
		if (fireRate <= 0 && !GameController.gameOver) {
			Fire ();
			fireRate = 1.5f;
		}
	}
}
