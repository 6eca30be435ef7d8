// Stand-in for Unity's UI, EventSystems, SceneManagement and Audio modules and for TextMesh Pro:
// plain components and assets that keep the values the game's scripts and the host set. Not Unity.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    // Setting value, by a player or by code, raises onValueChanged as Unity's controls do.
    public class Slider : Component
    {
        float current;
        public event Action<float> onValueChanged;
        public float value { get => current; set { if (current != value) { current = value; onValueChanged?.Invoke(value); } } }
    }

    public class Dropdown : Component
    {
        int current;
        public event Action<int> onValueChanged;
        public int value { get => current; set { if (current != value) { current = value; onValueChanged?.Invoke(value); } } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadLater(sceneBuildIndex);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TextMeshPro : Component
    {
        public string text;
        public float fontSize;
        public Color color;
        public TextAlignmentOptions alignment;
    }
}
