/*
 * Moves the player ship by mouse drag inside a boundary rectangle, rolls it with sideways speed,
 * and fires pooled bolts at a fixed rate while Fire1 is held.
 */
using UnityEngine;

[System.Serializable]
public class Boundary // 游戏上下左右边界
{
	public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour { // 玩家控制器

    public Boundary boundary;
	public float speed = 5.0f;
	public float tilt = 4.0f;
	public float fireRate = 0.5f;

	public GameObject shoot;
    /// <summary>
    /// Static, so every PlayerController shares one pressed flag.
    /// </summary>
    private static bool OnPress = false;
    public Transform shootSpawn;
    float nextFire;

    public GameObject boltPrefab;
    public int initial;
    public int limitNum;
    public ObjectPoolController boltPool;

	// Use this for initialization
	void Start () {
        float z = Camera.main.transform.position.z;

        // Viewport (0.5, 0.35) is the horizontal centre, 35% up the screen; the third value is the
        // distance from the camera, taken as its negated z.
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.35f, -z)); // 游戏开始
        boltPool = new ObjectPoolController(boltPrefab, initial, limitNum); // 战机对象池
	}
	
    void FixedUpdate() {
        // The axes are read using the press state left by the previous FixedUpdate, because
        // OnPress is updated only below.
        float moveX = OnPress ? Input.GetAxis("Mouse X") : 0.0f;
        float moveZ = OnPress ? Input.GetAxis("Mouse Y") : 0.0f;
        moveX = Mathf.Clamp(moveX, -1, 1);
        moveZ = Mathf.Clamp(moveZ, -1, 1);


        if (Input.GetMouseButton(0))
        {
            OnPress = true;
        }

        if (!Input.GetMouseButton(0))
        {
            OnPress = false;
        }

        Vector3 movement = new Vector3 (moveX, 0.0f, moveZ);
		GetComponent<Rigidbody>().velocity = movement * speed;
        // Each step pulls the ship back inside the boundary box and onto y = 0 after its velocity
        // is set.
        GetComponent<Rigidbody>().position = new Vector3
        (
			Mathf.Clamp (GetComponent<Rigidbody>().position.x, boundary.xMin, boundary.xMax), 
			0.0f, 
			Mathf.Clamp (GetComponent<Rigidbody>().position.z, boundary.zMin, boundary.zMax)
        );

        // Roll follows x velocity; an x velocity of 5 with tilt 4 gives -20 degrees about z.
        GetComponent<Rigidbody>().rotation = Quaternion.Euler(0.0f, 0.0f, GetComponent<Rigidbody>().velocity.x * -tilt);

	}

    void Update() { // 玩家射击
		if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            // Allows one shot per fireRate seconds, so 0.5 gives two shots a second.
            nextFire = Time.time + fireRate;
            boltPool.GetObjFromPool(shootSpawn.position, shootSpawn.rotation);
            GetComponent<AudioSource>().Play(); // 音效播放
		}
	}



}
