// Stand-in for the Unity engine, not the engine: the components, UI and GUI types the game's
// scripts use. Where the engine would draw, move or play, these keep a plain record instead.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Unity takes the first enabled camera tagged MainCamera, but this stub also accepts a
        /// disabled Camera if its object is active.
        /// </summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Maps a screen point to the world as an orthographic camera does; z is the distance ahead.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y)), Vector3.forward);
    }

    public class Collider : Component { }

    // An axis-aligned box of the given size around its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest active box collider that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Only BoxColliders are tested here, and a ray starting inside a box hits it at
            // distance 0. Unity's Raycast tests every 3D collider and misses one the ray starts
            // inside.
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()))
            {
                float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
                Vector3 p = box.transform.position;
                float[] low = { p.x - box.size.x / 2, p.y - box.size.y / 2, p.z - box.size.z / 2 }, high = { p.x + box.size.x / 2, p.y + box.size.y / 2, p.z + box.size.z / 2 };
                float enter = 0, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (direction[axis] == 0)
                    {
                        if (origin[axis] < low[axis] || origin[axis] > high[axis]) exit = -1;
                        continue;
                    }
                    float a = (low[axis] - origin[axis]) / direction[axis], b = (high[axis] - origin[axis]) / direction[axis];
                    enter = System.Math.Max(enter, System.Math.Min(a, b));
                    exit = System.Math.Min(exit, System.Math.Max(a, b));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }

        public Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
    }

    public class LineRenderer : Behaviour
    {
        public readonly Vector3[] positions = new Vector3[2];
        public string sortingLayerName;
        public int sortingOrder;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public int plays;
        public float time;

        /// <summary>
        /// Play never ends by itself here, so isPlaying stays true until Stop. In Unity it turns
        /// false when the clip finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            plays++;
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public string state => played.LastOrDefault();
        public void Play(string stateName) => played.Add(stateName);
    }

    // Art is a blank placeholder that has only its name.
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static string text;
        /// <summary>
        /// Draws nothing and only keeps the last text, where Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => GUI.text = text;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.SocialPlatforms { }
