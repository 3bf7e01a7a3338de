// Stand-in for the Unity engine: colliders, navigation, camera, animation, sound, rendering and
// the attributes a scene's fields carry. What a player would see or hear is printed.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A sphere collider.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider is abstract and has no radius; here every collider is a sphere.
        /// </summary>
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public struct NavMeshHit
    {
    }

    /// <summary>Moves its object straight toward the destination each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        /// <summary>
        /// Unity plans a path over a baked navmesh; this stub moves in a straight line, ignores
        /// obstacles, and SetDestination always returns true.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null)
            {
                return;
            }
            Vector3 to = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? destination.Value : transform.position + Vector3.Normalize(to) * step;
        }

        // True when the straight segment to the target crosses a non-trigger collider that holds
        // neither end (a wall).
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            // hit stays empty here, whereas Unity fills in the hit position and distance.
            hit = new NavMeshHit();
            Vector3 from = transform.position;
            Vector3 d = targetPosition - from;
            return Engine.Live<Collider>().Any(c =>
            {
                Vector3 p = c.transform.position;
                if (c.isTrigger || Vector3.Distance(p, from) <= c.radius || Vector3.Distance(p, targetPosition) <= c.radius)
                {
                    return false;
                }
                float t = Mathf.Clamp01(Vector3.Dot(p - from, d) / Vector3.Dot(d, d));
                return Vector3.Distance(from + d * t, p) <= c.radius;
            });
        }
    }

    public class Camera : Behaviour
    {
        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Engine.Print("animator " + gameObject.name + ": " + name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Engine.Print("play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (clip != null)
            {
                Engine.Print("stop " + clip.name);
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Print("play " + oneShot.name);
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
