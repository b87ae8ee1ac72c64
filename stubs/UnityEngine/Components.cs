// Stand-in for Unity's built-in components: sound, camera, physics, animation and the UI text and image.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class Animation : Behaviour
    {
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
        private float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }
}
