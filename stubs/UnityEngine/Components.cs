// A stand-in for the Unity engine: 2D colliders and raycasts, sprites, sound, particles and UI.
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Ignores rotation: the box is only scaled and moved, while Unity's bounds enclose the
        /// rotated collider.
        /// </summary>
        public Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.Scale(transform.lossyScale, size));
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // The nearest active box on a layer of the mask that the ray meets within distance; 0 when it starts inside.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 dir = direction * (1 / length);
            RaycastHit2D nearest = new RaycastHit2D();
            foreach (GameObject gameObject in Engine.Objects)
            {
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                if (box == null || !gameObject.activeInHierarchy || (layerMask & (1 << gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds bounds = box.bounds;
                float enter = 0, exit = distance;
                if (Slab(origin.x, dir.x, bounds.min.x, bounds.max.x, ref enter, ref exit)
                    && Slab(origin.y, dir.y, bounds.min.y, bounds.max.y, ref enter, ref exit)
                    && (!nearest || enter < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = box, distance = enter };
                }
            }
            return nearest;
        }

        // Narrows [enter, exit] to the part of the ray between min and max on one axis; false when nothing is left.
        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag, which then stays true; no sound plays. In Unity, isPlaying turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
