// Stand-in for Unity's animation, sound, particles, saved settings, input, immediate-mode GUI,
// screen, URLs and Android bridge. There is no device here: what would reach one is logged
// through Host.Log, one line a call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    // Legacy animation: remembers the clip now playing.
    public class Animation : Behaviour
    {
        public string playing;

        public void CrossFade(string animation, float fadeLength)
        {
            playing = animation;
        }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Log("PlayClipAtPoint " + clip.name + " at " + position);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleEmitter : Component
    {
        public int emitted;

        public void Emit()
        {
            emitted++;
        }
    }

    // Int values kept by key for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Host.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Host.Log("Quit");
        }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    // Screen position, y from the bottom.
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Set by the host.
        public static Touch[] touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class GUI
    {
        // True when the host clicks inside the rect in this frame.
        public static bool Button(Rect position, Texture image, string style)
        {
            return Host.click.HasValue && position.Contains(Host.click.Value);
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Host.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            Host.Log("AndroidJavaClass " + className);
        }

        // A static method returning an object hands back an object of this class.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Host.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
        }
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

    public class Slider : Behaviour
    {
    }
}
