using UnityEngine;

public class CometController : MonoBehaviour {
    public GameController gameController;
    public bool iscollider;
	// Use this for initialization
	void Start () {
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        // The comet only collides when the level is above NORMAL. Otherwise iscollider keeps
        // its inspector value. The DestroyController on the comet decides contact, so it takes it.
        if(gameController.levelType > GameController.LEVEL_TYPE.NORMAL)
        {
            iscollider = true;
        }
        GetComponent<DestroyController>().IsCollider = iscollider;
       
	}
}
