/*
 * Stretches the object's local z scale while islaser is set and an enemy is assigned, and
 * collapses it to zero otherwise.
 */
using UnityEngine;

public class LaserController : MonoBehaviour {

    public EnemyController enemy;
    float timer;
    public bool islaser;
    Vector3 scale = Vector3.zero;

	// Use this for initialization
	void Start () {
        scale = gameObject.transform.localScale;
        scale.z = 0.0f;
        gameObject.transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
        if(islaser)
        {
            if (enemy != null && timer <= 1.0f)
            {
                timer += Time.deltaTime;

                // Over the first second timer/1.0 runs 0 to 1, so z scale grows from 0.1 to 2.0;
                // at timer 0.5 it is 1.05.
                scale.z = Mathf.Lerp(0.1f, 2.0f, timer / 1.0f);
                gameObject.transform.localScale = scale;
            }
        }
        else
        {
            scale.z = 0.0f;
            gameObject.transform.localScale = scale;
            timer = 0.0f;
        }
        
	}
}
