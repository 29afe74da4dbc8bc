// Stand-in for UnityEngine's rendering side: Camera (a perspective projection onto Screen), renderers, materials,
// textures, sprites, RenderSettings, Animator parameters, Gizmos, and the immediate-mode GUI, which records what
// each frame drew in GUI.Drawn for the host and tests to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // Screen pixels from the bottom-left corner; z is the distance along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3((p.x / halfWidth + 1f) * 0.5f * Screen.width, (p.y / halfHeight + 1f) * 0.5f * Screen.height, p.z);
        }
    }

    public class Texture : Object
    {
        internal int w, h;
        public int width => w;
        public int height => h;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => material = value; }
        // Setting material replaces the first slot only, as in Unity.
        public Material material
        {
            get => sharedMaterial;
            set
            {
                var list = sharedMaterials.Length > 0 ? (Material[])sharedMaterials.Clone() : new Material[1];
                list[0] = value;
                sharedMaterials = list;
            }
        }
        public Material[] materials { get => (Material[])sharedMaterials.Clone(); set => sharedMaterials = (Material[])value.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f);
        internal static void ResetState() { skybox = null; fogColor = new Color(0.5f, 0.5f, 0.5f); }
    }

    public class Animator : Behaviour
    {
        // Parameter names and values side by side (lists, so that a clone of the object gets its own copy).
        List<string> names = new List<string>();
        List<int> values = new List<int>();
        public void SetInteger(string name, int value)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); values.Add(value); } else values[i] = value;
        }
        public int GetInteger(string name) { int i = names.IndexOf(name); return i < 0 ? 0 : values[i]; }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        internal static void ResetState() => color = Color.white;
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // One thing drawn this frame: a "texture" or a "label", where, what, and the GUI colour it was drawn with.
        public readonly struct Drawing
        {
            public readonly string kind, text;
            public readonly Rect rect;
            public readonly Texture texture;
            public readonly Color color;
            public Drawing(string kind, Rect rect, Texture texture, string text, Color color)
            { this.kind = kind; this.rect = rect; this.texture = texture; this.text = text; this.color = color; }
            public override string ToString() => kind + " " + rect + " " + (texture != null ? texture.name : text);
        }
        public static readonly List<Drawing> Drawn = new List<Drawing>();
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) { Host.Print("null texture passed to GUI.DrawTexture"); return; }
            Drawn.Add(new Drawing("texture", position, image, null, color));
        }
        public static void Label(Rect position, string text, GUIStyle style) => Drawn.Add(new Drawing("label", position, null, text, color));

        public static void BeginFrame() => Drawn.Clear();
        internal static void ResetState() { Drawn.Clear(); color = Color.white; }
    }
}
