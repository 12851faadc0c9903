using UnityEngine;

public class testBUG : MonoBehaviour {
	public float time = 0;
	public float lifetime = 0; 

	public bool test()
	{
		// time is the start; the span since then is measured anew on each call.
		float elapsed = Time.time - time;
		if (elapsed < lifetime)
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
