// Stand-in for Unity's UI, event system and scene manager (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): state only, nothing is drawn or loaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] private float sliderValue;
        /// <summary>Clamped to 0..1, the default range.</summary>
        public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
    }

    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio = 1;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Keeps the selected object; the last enabled one is current.</summary>
    public class EventSystem : MonoBehaviour
    {
        private GameObject selected;
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get { return selected; } }
        /// <summary>
        /// Only stores the object; Unity's EventSystem also sends deselect and select events to the
        /// old and new objects.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
        private void OnEnable() { current = this; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public class AsyncOperation { }

    /// <summary>Records the scene asked for, by name or build index; nothing is loaded.</summary>
    public static class SceneManager
    {
        public static string requested;
        public static void LoadScene(string sceneName) { Request(sceneName); }
        /// <summary>
        /// The index is recorded as its decimal text, so build index 0 reads as "0".
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Request(sceneBuildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Request(sceneName); return new AsyncOperation(); }
        /// <summary>
        /// Always reports build index 0 whatever was requested; Unity returns the scene that is
        /// actually active.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { buildIndex = 0 }; }

        private static void Request(string scene)
        {
            requested = scene;
            Console.WriteLine("[SceneManager] load " + scene);
        }
    }
}
