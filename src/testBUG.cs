using UnityEngine;

public class testBUG : MonoBehaviour {
	public float time = 0;
	public float lifetime = 0; 

	public bool test()
	{
		// Overwrites time with the elapsed span, so each call measures from the previous result.
		time = Time.time - time;
		if (time < lifetime)
		{
			return true;
		}
		return false;
	}

	public Vector3 pos = Vector3.zero;

	void LateUpdate()
	{
		pos = transform.position;
	}
}
