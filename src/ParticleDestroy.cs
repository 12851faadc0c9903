/*
 * Watches every particle system on this object and its children, and once all have stopped,
 * returns the object to the explosion pool on the Boundary-tagged object that matches its tag.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
    ParticleSystem[] particleSystems;
    BoundaryController boundary;
	// Use this for initialization
	void Start () {
        particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
        boundary = GameObject.FindWithTag("Boundary").GetComponent<BoundaryController>();
    }
	
	// Update is called once per frame
	void Update () {
        bool stopped = true;  
        foreach (ParticleSystem particleSystem in particleSystems)  
        {  
            if (!particleSystem.isStopped)  
            {  
                stopped = false;  
            }  
        }  
        if (stopped)  
        {  
            // The tag picks both the pool list and its index, so a new explosion tag needs its own
            // case; other tags are never recycled here.
            switch(tag)
            {
               case "Explosion" : boundary.explosionPool[0].Recycle(gameObject); break;
               case "ParticalAsteroid" : boundary.asteroidExpPool[0].Recycle(gameObject); break;
               case "AsteroidBom" :boundary.asteroidExpPool[1].Recycle(gameObject) ; break;
               case "ParticalEnemy" : boundary.explosionPool[1].Recycle(gameObject); break;
               default : break;
            }
        }         
    }
}
