/*
 * Returns a player bolt to the player's boltPool when it enters any trigger not tagged Player or
 * Boundary; Start finds the player by tag.
 */
using UnityEngine;

public class BoltController : MonoBehaviour {

    public PlayerController playerController;
	// Use this for initialization
	void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player" && other.tag != "Boundary")
        {
            playerController.boltPool.Recycle(gameObject);
        }
    }
}
