// Stand-in for Unity's Animator, audio, sprites and textures, Rect and Color: state only, no rendering;
// a sound that doesn't loop is written to standard error as "sound: <clip name>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // True for a set bool and for a trigger that is set.
        public bool GetBool(string name)
        {
            return triggers.Contains(name) || (bools.TryGetValue(name, out bool value) && value);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        // A clip that doesn't loop is heard once: it is written to standard error.
        public void Play()
        {
            playing = clip != null;
            if (playing && !loop)
            {
                Console.Error.WriteLine("sound: " + clip.name);
            }
        }

        public void Stop()
        {
            playing = false;
        }
    }

    // The host makes one with new AudioClip("name").
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Texture2D : Object
    {
        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        // Only the texture is kept.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    // Made by the scripts but never read, so its values are not kept.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    // Set by the scripts but never read, so its values are not kept.
    public struct Color
    {
        public Color(float r, float g, float b, float a)
        {
        }
    }
}
