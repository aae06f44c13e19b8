// A plain stand-in for the Unity engine: the values, assets, services and components that the game's scripts call.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // the upper bound is excluded
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        // a Sprite named after a file under the game's Assets/Resources/, or null
        public static T Load<T>(string path) where T : Object, new()
        {
            // Only checks that a file exists and returns an empty object named after the path,
            // unlike Unity, which loads the asset's contents.
            return Directory.GetFiles(Application.dataPath + "/Resources", path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public static class Application
    {
        public static bool isWebPlayer { get { return false; } }

        // the Assets folder beside the built program
        public static string dataPath { get { return AppContext.BaseDirectory + "Assets"; } }

        public static string loadedLevelName { get; internal set; }

        // takes effect at the end of the frame
        public static void LoadLevel(string name)
        {
            Engine.nextLevel = name;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class WWW
    {
        public readonly string text;

        public WWW(string url)
        {
            // Reads a local file path at once, unlike Unity's WWW, which downloads in the
            // background and accepts http URLs.
            text = File.ReadAllText(new Uri(url).LocalPath);
        }
    }

    public class Animation : Behaviour
    {
        private string playing;
        private double end;

        // every clip plays for one second
        public void Play(string animation)
        {
            playing = animation;
            end = Engine.now + 1;
        }

        public bool IsPlaying(string name)
        {
            return playing == name && Engine.now < end;
        }
    }

    public class Animator : Behaviour
    {
        internal string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        internal AudioClip played;

        public void Play()
        {
            played = clip;
        }

        public void Play(ulong delay)
        {
            // The delay is ignored here, whereas Unity delays the start by that many samples.
            Play();
        }
    }

    public class Canvas : Behaviour
    {
    }
}
