// Stand-in for the Unity engine: the built-in components the game uses (canvas, sprites, audio,
// animation, 2D trigger colliders) and the UI ones (Text, Image, Button).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool isPlaying;
        /// <summary>The stand-in's own: the clip PlayOneShot played last.</summary>
        public AudioClip lastOneShot;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>The stand-in's own: the name of the clip played last.</summary>
        public string lastPlayed;

        /// <summary>
        /// Always returns true and keeps isPlaying set until Stop, while Unity returns false for a
        /// clip the component lacks and clears isPlaying when the clip ends.
        /// </summary>
        public bool Play(string animation)
        {
            lastPlayed = animation;
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            // Only centres and sizes count here; Unity's colliders also apply offset, scale and
            // rotation.
            return Math.Abs(a.x - b.x) * 2f < size.x + other.size.x && Math.Abs(a.y - b.y) * 2f < size.y + other.size.y;
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text;
        public Color color = new Color(0f, 0f, 0f, 1f);
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Max(0f, System.Math.Min(1f, value)); }
        }
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;
    }
}
