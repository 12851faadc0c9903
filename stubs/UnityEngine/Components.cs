// A stand-in for the Unity engine, not the engine: the built-in components that the scripts use.
// A rigidbody only moves by its velocity, a collider is a trigger box, a camera only maps the
// viewport; nothing is drawn and no sound is played.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    public class Collider : Component
    {
        // A box of this size centred on its object.
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x
                && Math.Abs(d.y) * 2 < size.y + other.size.y
                && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 1f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }

        // The camera looks straight down onto the x-z plane: v.x and v.y span its view, v.z is the
        // depth below it.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                eye.y - position.z,
                eye.z + (position.y - 0.5f) * 2f * orthographicSize);
        }
    }

    public class AudioSource : MonoBehaviour
    {
        public int playCount;

        public void Play()
        {
            playCount++;
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        [NonSerialized] double activatedAt;

        public bool isStopped
        {
            get { return Engine.time - activatedAt >= duration; }
        }

        internal override void OnActivated()
        {
            activatedAt = Engine.time;
        }
    }

    public class Canvas : MonoBehaviour
    {
    }

    public class GUIText : MonoBehaviour
    {
        public string text;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
