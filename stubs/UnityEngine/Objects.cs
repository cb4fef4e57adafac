// Stands in for the Unity engine (not on these machines): its objects and components, written
// from what the game's scripts call. No rendering, no physics solver, no audio output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    // An object of the loaded scene; active in the scene only when it and its parents are.
    public class GameObject : Object
    {
        public GameObject parent;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        // A RectTransform takes the place of the plain Transform, as on a UI object.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            if (component is Transform)
                components.RemoveAll(c => c is Transform);
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    // Mass 1. Forces gather until the frame's physics step, which adds them × deltaTime to velocity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        internal Vector3 force;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force) => this.force = this.force + force;

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    // Seen as a top-down camera: screen x and y map linearly onto world x and z around the camera,
    // the screen's height spanning the table's length; world y is the camera's y less the point's z.
    public class Camera : Component
    {
        const float span = 6.324f - 1.683f;

        public int pixelHeight => Screen.height;

        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float scale = span / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * scale, c.y - p.z, c.z + (p.y - pixelHeight / 2f) * scale);
        }
    }

    public class Light : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public static class Resources
    {
        // Missing art and sound: a blank clip of that name.
        public static Object Load(string path) => new AudioClip { name = path };
    }
}
