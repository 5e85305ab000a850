// Stand-in for Unity's plain components and assets: Camera, AudioSource, AudioListener,
// ParticleSystem, Animator, TextMesh, MeshRenderer, Collider, Material and Sprite. They only hold
// their values; nothing renders or plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { values[name] = value; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class MeshRenderer : Behaviour
    {
        public Material material;
    }

    // A sphere of `radius` metres around the object.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 1;
    }

    // A blank placeholder named for what it shows.
    public class Material : Object
    {
        public string name;
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public string name;
        public Sprite(string name) { this.name = name; }
    }
}
