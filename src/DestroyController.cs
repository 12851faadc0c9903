/*
 * Handles damage and removal for hazards such as asteroids, enemies and enemy bolts.
 * OnTriggerEnter lowers m_life according to what this object touched and sets flags, and Update
 * acts on the outcome when it runs next. Once m_life reaches zero, Update spawns an explosion, may
 * add score, updates the enemy wave counters, and then returns the object to a pool or destroys
 * it. is_score and is_Count carry the collision's verdict to Update. Start must run first, because
 * it finds boundary, gameController and m_fightResult by tag.
 */
using UnityEngine;
using UnityEngine.UI;
public class DestroyController : MonoBehaviour {
    public enum ASTEROID_TYPE
    {
        /// <summary>
        /// SMALLER through MIDDLE2 map to 0 to 3, and Update uses those values as indices into
        /// gameController.objectPool.
        /// </summary>
        NONE = -1,
        SMALLER,
        SMALL,
        MIDDLE1,
        MIDDLE2,
        BIG,
    }
    public GameObject explosion;
    public GameObject playerExplosion;
    public GameObject enemyExplosion;
    BoundaryController boundary;
    public int scoreValue;
    public GameController gameController;
    public FightResultController m_fightResult;
    public BGScroller bgScroller;
    public int m_life;
    bool is_score;
    bool is_Count = true;
    public bool IsCollider;
    public bool isHit;
    bool isBom;
    public ASTEROID_TYPE asteroidType = ASTEROID_TYPE.NONE;
    /// <summary>
    /// Static, so one count is shared by every instance. Each asteroid whose life runs out adds
    /// one.
    /// </summary>
    public static int bomNum = 0;
    void OnTriggerEnter(Collider other)
    {
        // Every contact clears is_Count, so an enemy counts toward a HUNT wave only if its last
        // contact was the killing bolt.
        is_Count = false;
        if (other.tag == "Boundary")
        {
            return;
        }
        if (other.tag == "Player")
        {
            if(IsCollider)
            {
                // Tells the result screen what killed the player: 1 asteroid, 2 comet, 3 enemy, 4
                // enemy bolt, 5 laser, 0 any other tag.
                int destoryType = 0;
                if (tag == "Asteroid")
                {
                    destoryType = 1;
                }else if(tag=="Comet")
                {
                    destoryType = 2;
                }else if(tag=="Enemy")
                {
                    destoryType = 3;
                }else if(tag=="EnemyBolt"|| tag == "EnemyBolt1")
                {
                    destoryType = 4;
                }
                else if(tag=="laser")
                {
                   destoryType = 5;
                }
                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
                gameController.GameOver();
                // Slows the game to a tenth of normal speed while the death plays out.
                Time.timeScale = 0.1f;
                m_fightResult.UpdateDieing(destoryType);
                Destroy(other.gameObject);
                // Takes two life at once, so a hazard with 2 or less is removed by Update as well.
                m_life -= 2;
            }
            else
            {
                return;
            }
          
        }

        else if (other.tag == "Bolt")            //子弹碰撞
        {
            m_life--;
            if (tag == "EnemyBolt"||tag=="laser"|| tag == "EnemyBolt1")
            {
                boundary.asteroidExpPool[1].GetObjFromPool(other.transform.position, other.transform.rotation);
            }
            else if(tag=="Asteroid")
            {
                boundary.asteroidExpPool[0].GetObjFromPool(other.transform.position, other.transform.rotation);
            }
            else
            {
                boundary.explosionPool[0].GetObjFromPool(other.transform.position, other.transform.rotation);
            }
            if (m_life <= 0)
            {
                // is_score is set to true only in this branch. Hazards that die any other way earn
                // no score.
                if (tag == "Asteroid" || tag == "Enemy")
                {
                    is_Count = true;
                    is_score = true;
                }
            }
            if (tag == "Enemy")
            {
                isHit = true;
            }
        }
        else
        {
            // Enemies take damage only from bolts, and touching an enemy harms nothing else here.
            if (tag == "Enemy" || other.tag == "Enemy")
            {
                return;
            }
            else if (other.tag == "EnemyBolt" || other.tag == "EnemyBolt1")
            {
                if (tag == "Asteroid")
                {
                    m_life--;
                    if (m_life <= 0)
                    {
                        is_score = false;
                    }
                }
            }
            else if(other.tag=="Asteroid")
            {
                // Damage depends on this object's own size. For example, a SMALL asteroid with
                // m_life 3 dies from one asteroid contact, while a BIG one with m_life 3 needs
                // three contacts.
                if(asteroidType==ASTEROID_TYPE.SMALL||asteroidType==ASTEROID_TYPE.SMALLER)
                {
                    m_life -= 3;
                }
                else if(asteroidType==ASTEROID_TYPE.MIDDLE2|| asteroidType == ASTEROID_TYPE.MIDDLE1)
                {
                    m_life -= 2;
                }
                else if(asteroidType==ASTEROID_TYPE.BIG)
                {
                    m_life--;
                }
                if (m_life <= 0)
                {
                    is_score = false;
                }
                // A laser takes the damage but shows no asteroid explosion.
                if(tag!="laser")
                   boundary.asteroidExpPool[0].GetObjFromPool(transform.position, transform.rotation);
                if (tag == "EnemyBolt")
                {
                    boundary.enemyBoltPool[0].Recycle(gameObject);
                }
                else if(tag=="EnemyBolt1")
                {
                    boundary.enemyBoltPool[1].Recycle(gameObject);
                }
            }
            else if(other.tag=="laser")
            {
                if (tag == "Asteroid")
                {
                    m_life -= 2;
                }
            }
        }

    }
    void Start()
    {
        is_score = false;
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        m_fightResult = GameObject.FindWithTag("Result").GetComponent<FightResultController>();
        boundary = GameObject.FindWithTag("Boundary").GetComponent<BoundaryController>();
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        // Player contact only destroys the player in levels above MID, the third level; otherwise
        // the Player branch returns early.
        if (gameController.levelType > GameController.LEVEL_TYPE.MID)
        {
            IsCollider = true;
        }
    }
    void Update()
    {
        // The trigger only changes m_life. Explosions, scoring and removal all happen here on the
        // next Update.
        if(m_life<=0)
        {
            if(tag=="Asteroid")
            {
                boundary.asteroidExpPool[1].GetObjFromPool(transform.position, transform.rotation);
                bomNum++;
            }
            else
            {
                Instantiate(enemyExplosion, transform.position, transform.rotation);
            }
            isBom = true;
        }
        if (isBom)
        {
            isBom = false;
            // No score is added after GameController.gameOver is set, even for kills made by a
            // bolt.
            if (is_score&&!GameController.gameOver)
            {
                if(tag=="Enemy"|| tag == "Asteroid")
                {
                    gameController.AddScore(scoreValue);
                }             
            }
            if (tag == "Enemy")
            {
                gameController.enemyCount--;
                // The HUNT counter counts only enemies killed by a bolt. Enemies whose last
                // contact was something else only lower enemyCount.
                if (gameController.waveType == GameController.WAVE_TYPE.HUNT&&is_Count)
                {
                    gameController.enemyNumCount++;
                }
            }
            if (tag == "EnemyBolt")
            {
                boundary.enemyBoltPool[0].Recycle(gameObject);
            }
            else if (tag == "EnemyBolt1")
            {
                boundary.enemyBoltPool[1].Recycle(gameObject);
            }
            else if(tag=="Asteroid"&&asteroidType<ASTEROID_TYPE.BIG)
            {
                gameController.objectPool[(int)asteroidType].Recycle(gameObject, 2);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
