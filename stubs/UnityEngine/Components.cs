// Stand-in for the Unity engine (UnityEngine): renderers, materials, text meshes, audio, lights and
// the camera. Nothing is drawn or played: what would reach a device is printed by the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        /// <summary>For the host: a blank material of one colour.</summary>
        public Material(string name, Color color)
        {
            this.name = name;
            this.color = color;
        }

        public Color color
        {
            get => colors.TryGetValue("_Color", out Color c) ? c : Color.white;
            set => colors["_Color"] = value;
        }

        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        internal Material[] shared = new Material[1];
        [NonSerialized] bool instanced;

        public Material sharedMaterial { get => shared[0]; set { shared[0] = value; instanced = false; } }

        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); instanced = false; } }

        /// <summary>The renderer's own copies, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = Array.ConvertAll(shared, m => m is null ? null : new Material(m));
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
        }

        public Material material
        {
            get => materials[0];
            set { shared[0] = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Font : Object
    {
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAlignment { Left, Center, Right }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAlignment alignment;
        public TextAnchor anchor;
        public float characterSize = 1f;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public bool richText = true;
        public float tabSize = 4f;
        public float lineSpacing = 1f;
        public float offsetZ;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool mute;

        public void PlayOneShot(AudioClip clip) => Engine.Print("[audio] " + name + " " + clip?.name);

        public void Play() => PlayOneShot(clip);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>A perspective camera: screen points from its pose, fieldOfView and Screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Live())
                {
                    Camera c = g.GetComponent<Camera>();
                    if (g.tag == "MainCamera" && c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float HalfHeight => Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (p.x / (p.z * HalfHeight * Aspect) + 1) * Screen.width / 2,
                (p.y / (p.z * HalfHeight) + 1) * Screen.height / 2,
                p.z);
        }

        /// <summary>The direction, in camera space, of a screen point at depth 1.</summary>
        Vector3 Local(Vector3 screen) => new Vector3(
            (screen.x * 2 / Screen.width - 1) * HalfHeight * Aspect,
            (screen.y * 2 / Screen.height - 1) * HalfHeight,
            1f);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + transform.rotation * (Local(position) * position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, transform.rotation * Local(position));
    }
}
