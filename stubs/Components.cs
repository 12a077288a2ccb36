// Stand-in for the Unity engine's renderer, audio, particle, animation and canvas components:
// they keep the state the scripts set (nothing is drawn or heard) so the host can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) { this.name = name; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] materials = new Material[0];

        /// <summary>A copy of the array, as in Unity: changes count only once assigned back.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])materials.Clone(); }
            set { materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                if (materials.Length == 0) materials = new[] { new Material(name) };
                return materials[0];
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] private float volumeValue = 1;
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        /// <summary>Plays the clip from a new object at the point, removed when the clip has played.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip ? clip.length : 0);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>Keeps its parameters; a trigger reads as a bool set to true.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public AnimatorUpdateMode updateMode;
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100;
    }

    public class CanvasGroup : Component
    {
        [SerializeField] private float alphaValue = 1;
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }
    }
}
