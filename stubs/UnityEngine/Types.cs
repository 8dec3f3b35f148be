// Stand-in for the Unity engine: value types, time, randomness, yield instructions and the
// assets and devices that this project's code calls. Sound and vibration print one line each.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (random.Next(0x1000001) / (float)0x1000000);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 whatever the display, while Unity reports the actual screen width.
        /// </summary>
        public static int width => 1080;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[vibrate]");
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Stands in for the speaker.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        internal override void Wake()
        {
            if (playOnAwake)
                Play();
        }

        public void Play()
        {
            // Playing never ends by itself here: isPlaying stays true until Stop and the clip
            // length is ignored, while Unity stops a non-looping source at the clip's end.
            isPlaying = true;
            Console.WriteLine("[audio] play " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine("[audio] stop " + clip.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[audio] play " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForFixedUpdate
    {
    }
}
