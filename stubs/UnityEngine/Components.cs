// Stand-in for the Unity engine (which can't run here): only the members that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters it is given, so the host can show them; triggers are bools.
    /// </summary>
    public sealed class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            bools[name] = false;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// There is no sound device: a clip played writes its name to standard output.
    /// </summary>
    public sealed class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(clip.name);
        }
    }

    /// <summary>
    /// An orthographic camera.
    /// </summary>
    public sealed class Camera : Component
    {
        public float orthographicSize;
        public float aspect;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
                centre.y + (position.y - 0.5f) * 2 * orthographicSize, centre.z + position.z);
        }
    }

    /// <summary>
    /// A box of that size centred on its transform.
    /// </summary>
    public sealed class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Null when nothing is hit.
        /// </summary>
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest box on an active object that the segment reaches; a box around the origin
        /// is hit at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 step = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Host.Active<BoxCollider2D>())
            {
                Vector2 centre = box.transform.position;
                float enter = 0;
                float exit = distance;
                if (Clip(origin.x, step.x, centre.x, box.size.x, ref enter, ref exit)
                    && Clip(origin.y, step.y, centre.y, box.size.y, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        /// <summary>
        /// Narrows [enter, exit] to where the ray lies within the box along one axis; false when
        /// that leaves nothing.
        /// </summary>
        private static bool Clip(float origin, float step, float centre, float size, ref float enter, ref float exit)
        {
            float low = centre - size / 2;
            float high = centre + size / 2;
            if (step == 0)
            {
                return origin >= low && origin <= high;
            }
            float a = (low - origin) / step;
            float b = (high - origin) / step;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }
}
