// Stand-in for the Unity engine's packages, which no registry serves: uGUI, URP's 2D light and
// TextMesh Pro, with only the members that the scripts in src/ use.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        private float current;

        public Transform fillRect;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public readonly List<string> options = new List<string>();
        public int value;
        public string captionText = "";

        public void ClearOptions() => options.Clear();

        public void AddOptions(List<string> options) => this.options.AddRange(options);

        public void RefreshShownValue() => captionText = options[value];
    }
}
