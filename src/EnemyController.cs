using UnityEngine;

/// <summary>
/// Brings an enemy ship into its boundary along the velocity MoveController gave it, then sweeps it
/// sideways, turning at xMin and xMax. While ismove is false the ship stands still.
/// </summary>
public class EnemyController : MonoBehaviour {
    public Boundary boundary;
    public float dodge = 2.0f;
    public bool ismove = true;
    Vector3 approach;
    bool isInside;

    void FixedUpdate () {
        Rigidbody rb = GetComponent<Rigidbody>();
        if (!ismove)
        {
            rb.velocity = Vector3.zero;
            return;
        }
        Vector3 pos = rb.position;
        if (!isInside)
        {
            // The first fixed step comes after MoveController.Start, so this keeps its velocity.
            if (approach.z == 0)
            {
                approach = rb.velocity;
            }
            if (pos.z > boundary.zMax || pos.z < boundary.zMin)
            {
                rb.velocity = approach;
                return;
            }
            isInside = true;
        }
        if (pos.x <= boundary.xMin)
        {
            dodge = Mathf.Abs(dodge);
        }
        else if (pos.x >= boundary.xMax)
        {
            dodge = -Mathf.Abs(dodge);
        }
        rb.velocity = new Vector3(dodge, 0.0f, 0.0f);
        rb.position = new Vector3
        (
            Mathf.Clamp(pos.x, boundary.xMin, boundary.xMax),
            0.0f,
            Mathf.Clamp(pos.z, boundary.zMin, boundary.zMax)
        );
    }
}
