// Stand-in for the rest of the Unity engine that the scripts touch, as plain records: Animator (Play sets the state;
// a state can carry the message its clip's animation event sends), AudioSource, AudioClip, Renderer, Material,
// Texture, Sprite, SpriteRenderer, ParticleSystem emission, Canvas, and UnityEngine.UI's Text, Image and Button.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>Host data: the message that a state's clip sends by its animation event.</summary>
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public string state;

        public static int StringToHash(string name)
        {
            names[name.GetHashCode()] = name;
            return name.GetHashCode();
        }

        public void Play(int stateNameHash) => Play(names[stateNameHash]);

        public void Play(string stateName)
        {
            state = stateName;
            if (events.TryGetValue(stateName, out var message))
                gameObject.SendMessage(message);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        float rate = 10;

        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public float rate { get => system.rate; set => system.rate = value; }
        }
    }

    public class Canvas : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
