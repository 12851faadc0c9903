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
        // The comet only collides when the levelType value is above 1. Otherwise iscollider keeps
        // its inspector value. The DestroyController on the comet decides contact, so it takes it.
        if((int)gameController.levelType > 1)
        {
            iscollider = true;
        }
        GetComponent<DestroyController>().IsCollider = iscollider;
       
	}
}
