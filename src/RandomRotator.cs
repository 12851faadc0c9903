/*
 * Gives the rigidbody one random spin, with magnitude up to tumble.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour {
    public float tumble = 10.0f;
	// Use this for initialization
	void Start () {
        GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;	
	}
}
