using UnityEngine;

/// <summary>
/// Sets an object's starting velocity from its tag when it spawns or is taken from a pool.
/// </summary>
public class MoveController : MonoBehaviour {
    GameController gameController;
    public float speed;

    // A pooled object is handed out again by activating it, and Start runs only once, so each
    // activation sets the velocity anew from the speed and rotation it was given.
    void OnEnable()
    {
        Start();
    }

    void Start()
    {
        // If no GameController is found, gameController stays null and the Asteroid case will
        // throw.
        GameObject gameInitialObj = GameObject.FindWithTag("GameController");

        if (gameInitialObj != null)
        {
            gameController = gameInitialObj.GetComponent<GameController>();
        }

        switch(tag)
        {
            case "Comet":
                // Comets move sideways along their right axis and are pinned to the y = 0 plane.
                GetComponent<Rigidbody>().velocity = transform.right * speed; // 彗星特殊移动
                transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
                break;
            case "laser":
                Vector3 lpos = transform.position;
                // Lasers do not move; they are only placed at a fixed z.
                lpos.z = 3.7f;
                transform.position = lpos;
                break;
            case "Asteroid":
                // In DODGE waves asteroids ignore speed and drift at a fixed 4 units per second
                // toward negative z.
                if(gameController.waveType == GameController.WAVE_TYPE.DODGE) // 躲避巨型行星模式移动
                {
                    GetComponent<Rigidbody>().velocity = transform.forward * -4; 
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = transform.forward * speed;
                }
                break;
            default :
                GetComponent<Rigidbody>().velocity = transform.forward * speed;
                break;
        }
    }

}
