// Stand-in for the game engine's built-in components that the scripts use: Camera, Animator,
// ParticleSystem, SpriteRenderer, the UI's Text, Image and Button, and the navigation agent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // Plain perspective projection: x and y in screen pixels, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float depth = System.Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(Screen.width / 2f + local.x / depth * focal, Screen.height / 2f + local.y / depth * focal, local.z);
        }
    }

    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        public Avatar avatar;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
        /// <summary>For the host: the value last set.</summary>
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }

    public class ParticleSystem : Component
    {
        /// <summary>For the host: how long it plays, in scaled seconds, from when it was made.</summary>
        public float duration = 1;
        float startedAt = Time.time;
        bool stopped;

        public void Stop() => stopped = true;
        public bool IsAlive() => !stopped && Time.time < startedAt + duration;

        public bool IsAlive(bool withChildren)
        {
            if (IsAlive()) return true;
            if (!withChildren) return false;
            foreach (Transform t in transform.Descendants())
            {
                ParticleSystem ps = t.GetComponent<ParticleSystem>();
                if (ps != null && ps.IsAlive()) return true;
            }
            return false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour { }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The whole ground is walkable: every point asked for is on the mesh.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance = 0.1f;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public Vector3 velocity;
        Vector3 simulated;
        bool placed, hasPath, standing;
        Vector3 destination, stood;

        public Vector3 nextPosition
        {
            get => placed ? simulated : transform.position;
            set { simulated = value; placed = true; if (updatePosition) transform.position = value; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        // Steers straight at the destination on the ground plane at speed, and stops near it.
        internal static void StepAll()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
                if (agent != null && go.activeInHierarchy) agent.Step();
            }
        }

        // Ground: a static collider whose top lies under the point.
        static bool Ground(Vector3 p) => Physics.Colliders().Exists(c =>
        {
            (Vector3 min, Vector3 max) = c.Box;
            return !c.Moves && min.x <= p.x && p.x <= max.x && min.z <= p.z && p.z <= max.z && max.y <= p.y;
        });

        void Step()
        {
            // The ground it stands on is its mesh: pushed past the edge, it is put back where it stood.
            bool ground = Ground(transform.position);
            if (enabled && updatePosition && standing && !ground) transform.position = stood;
            else { standing = enabled && ground; stood = transform.position; }
            if (updatePosition || !placed) { simulated = transform.position; placed = true; }
            velocity = Vector3.zero;
            if (!enabled || !hasPath) return;
            Vector3 to = destination - simulated;
            to.y = 0;
            float distance = to.magnitude, step = speed * Time.deltaTime;
            if (distance <= stoppingDistance) { hasPath = false; return; }
            velocity = to.normalized * speed;
            simulated += to.normalized * (step < distance ? step : distance);
            if (updatePosition) transform.position = simulated;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
        }
    }
}
