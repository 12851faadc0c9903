/*
 * Removes an effect after lifetime seconds: objects with the four known effect tags are handed
 * back to the matching BoundaryController pool, and any other object is destroyed.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {
    BoundaryController boundary;
    public float lifetime = 2.0f;
    float timer;
	// Use this for initialization
	void Start () {
        boundary = GameObject.FindWithTag("Boundary").GetComponent<BoundaryController>();
        timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if(timer > lifetime)
        {
            if(tag == "Explosion")
            {
                boundary.explosionPool[0].Recycle(gameObject);
            }
            else if (tag == "ParticalAsteroid")
            {
                boundary.asteroidExpPool[0].Recycle(gameObject);
            }
            else if(tag == "AsteroidBom")
            {
                boundary.asteroidExpPool[1].Recycle(gameObject);
            }
            else if (tag == "ParticalEnemy")
            {
                boundary.explosionPool[1].Recycle(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
            // The timer is reset so that a recycled object, if it is used again, counts a full
            // lifetime.
            timer = 0;
        }
	}
}
