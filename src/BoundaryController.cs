/*
 * Builds the explosion, asteroid-explosion and enemy-bolt pools that other scripts reach through
 * this component, and handles objects leaving the play area's trigger. OnTriggerExit sorts those
 * objects by tag: bolts go back to their pools, asteroids below BIG go to GameController's pools
 * and most others are destroyed, while enemies are left alone. Update culls four of the six pools
 * about every three seconds.
 */
using UnityEngine;

public class BoundaryController : MonoBehaviour {

    public PlayerController playerController;
    public GameController gameController;
    public FightResultController m_fightResult;
    /// <summary>
    /// Prefab arrays are read only at indices 0 and 1, so each needs two entries, and the pool
    /// arrays must already have two slots because Start only assigns into them.
    /// </summary>
    public GameObject[] explosion;
    public GameObject[] asteroidExplosion;
    public GameObject[] enemyBolt;
    public int explosionInitial;
    public int explosionLimitNum;
    public ObjectPoolController[] explosionPool;

    public int asteroidExpInitial;
    public int asteroidExpLimitNum;
    public ObjectPoolController[] asteroidExpPool;


    public int enemyBoltInitial;
    public int enemyBoltLimitNum;
    public ObjectPoolController[] enemyBoltPool;

    float timer;

	// Use this for initialization
	void Start () {
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        explosionPool[0] = new ObjectPoolController(explosion[0], explosionInitial, explosionLimitNum);
        explosionPool[1] = new ObjectPoolController(explosion[1], explosionInitial, explosionLimitNum);

        asteroidExpPool[0] = new ObjectPoolController(asteroidExplosion[0], asteroidExpInitial, asteroidExpLimitNum);
        asteroidExpPool[1] = new ObjectPoolController(asteroidExplosion[1], asteroidExpInitial, asteroidExpLimitNum);

        enemyBoltPool[0] = new ObjectPoolController(enemyBolt[0], enemyBoltInitial, enemyBoltLimitNum);
        enemyBoltPool[1] = new ObjectPoolController(enemyBolt[1], enemyBoltInitial, enemyBoltLimitNum);
        timer = 0;
	}
    void OnTriggerExit(Collider other)
    {
        // Enemies that leave the boundary are neither pooled nor destroyed here.
        if(other.tag == "Enemy")
            return;
        if (other.tag == "Bolt")
        {
            playerController.boltPool.Recycle(other.gameObject);
        }else if(other.tag == "EnemyBolt")
        {
            enemyBoltPool[0].Recycle(other.gameObject);
        }else if(other.tag == "EnemyBolt1")
        {
            enemyBoltPool[1].Recycle(other.gameObject);
        }
        else if (other.tag == "Asteroid")
        {
            // asteroidType values below BIG index a GameController pool. Any higher type is
            // destroyed instead.
            int index = (int)other.gameObject.GetComponent<DestroyController>().asteroidType;
            if(index < (int)DestroyController.ASTEROID_TYPE.BIG)
		       gameController.objectPool[index].Recycle(other.gameObject, 1);
            else
                Destroy(other.gameObject);
            // An asteroid that escapes during a NORMAL wave clears exciting_success.
            if (gameController.waveType == GameController.WAVE_TYPE.NORMAL && gameController.exciting_success)
            {
                gameController.exciting_success = false;
            }
        }
        else
        {
            // Any other tag is destroyed rather than pooled.
            Destroy(other.gameObject);
        }
    }
    // Update is called once per frame
    void Update () {
        // The timer goes back to 0 once it passes 3 seconds, so asteroidExpPool[1] and
        // explosionPool[1] are never culled here.
        timer += Time.deltaTime;
        if(timer > 3.0f)
        {
            timer = 0;
            asteroidExpPool[0].CullPool();
            explosionPool[0].CullPool();
            enemyBoltPool[0].CullPool();
            enemyBoltPool[1].CullPool();
        }
    }
}
