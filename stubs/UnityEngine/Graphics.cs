// Stand-in of the Unity engine API (UnityEngine): cameras, renderers, materials, textures, text
// meshes, audio and particle components, and immediate-mode GUI. Nothing is drawn or played: these
// keep their values, and GUI answers what the driver feeds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> _all = new List<Camera>();

        float _aspect = -1f;

        internal override void OnAttached() { _all.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Width over height: Screen's, unless set.</summary>
        public float aspect
        {
            get { return _aspect > 0f ? _aspect : (float)Screen.width / Math.Max(1, Screen.height); }
            set { _aspect = value; }
        }

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                _all.RemoveAll(c => c.destroyed);
                Camera first = null;
                foreach (Camera c in _all)
                {
                    GameObject go = c.gameObject;
                    if (!c.enabled || go.isPrefab || !go.activeInHierarchy) continue;
                    if (go.tag == "MainCamera") return c;
                    if ((object)first == null) first = c;
                }
                return first;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        /// <summary>Orthographic mapping: the ray starts on the camera plane under the point and looks forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            float ppu = PixelsPerUnit;
            Vector3 origin = t.position + t.right * ((position.x - Screen.width / 2f) / ppu) + t.up * ((position.y - Screen.height / 2f) / ppu);
            return new Ray(origin, t.forward);
        }

        /// <summary>The inverse of ScreenPointToRay; z is the distance along forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            float ppu = PixelsPerUnit;
            Vector3 d = position - t.position;
            return new Vector3(Vector3.Dot(d, t.right) * ppu + Screen.width / 2f, Vector3.Dot(d, t.up) * ppu + Screen.height / 2f, Vector3.Dot(d, t.forward));
        }
    }

    public class Renderer : Component
    {
        Material _material;
        [NonSerialized] bool _ownsMaterial;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material: a shared one is copied on first read, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (IsDead(_material))
                {
                    _material = new Material();
                    _material.name = "Default-Material";
                    _ownsMaterial = true;
                }
                else if (!_ownsMaterial)
                {
                    Material copy = (Material)_material.CloneAsset();
                    copy.name = _material.name + " (Instance)";
                    _material = copy;
                    _ownsMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownsMaterial = false;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh _mesh;

        public Mesh mesh
        {
            get { return IsDead(_mesh) ? (_mesh = new Mesh()) : _mesh; }
            set { _mesh = value; }
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioSource : Behaviour
    {
        public bool mute { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate { get; set; } = 10f;
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

        public Material() { }

        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;

        public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
        public void SetVector(string propertyName, Vector4 vector) { _vectors[propertyName] = vector; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { _scales[propertyName] = scale; }


        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy._colors = new Dictionary<string, Color>(_colors);
            copy._vectors = new Dictionary<string, Vector4>(_vectors);
            copy._offsets = new Dictionary<string, Vector2>(_offsets);
            copy._scales = new Dictionary<string, Vector2>(_scales);
            return copy;
        }
    }

    public class Texture : Object
    {
        internal int width;
        internal int height;

        protected Texture() { }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A valid PNG of a blank (transparent) image of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width), h = Math.Max(1, height);
            byte[] raw = new byte[h * (w * 4 + 1)];
            byte[] packed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                packed = ms.ToArray();
            }
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)w);
            WriteBigEndian(header, 4, (uint)h);
            header[8] = 8;
            header[9] = 6;
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", packed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] buf = new byte[4];
            WriteBigEndian(buf, 0, (uint)data.Length);
            s.Write(buf, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            s.Write(typeAndData, 0, typeAndData.Length);
            WriteBigEndian(buf, 0, Crc32(typeAndData));
            s.Write(buf, 0, 4);
        }

        static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    public sealed class Sprite : Object
    {
        public Sprite() { }
    }

    public sealed class Mesh : Object
    {
        public Mesh() { }
    }

    public sealed class GUISkin : Object
    {
        public GUISkin() { }
    }

    /// <summary>
    /// Immediate-mode GUI without drawing. The driver's GUI.PressButton(i) makes the i-th (from 0)
    /// GUI.Button call of the next OnGUI pass return true; GUI.SetText(i, text) makes the i-th
    /// TextField call of that pass return the text; otherwise TextField returns the text given.
    /// </summary>
    public static class GUI
    {
        static GUISkin _skin;
        static HashSet<int> _pressNext = new HashSet<int>(), _pressNow = new HashSet<int>();
        static Dictionary<int, string> _textNext = new Dictionary<int, string>(), _textNow = new Dictionary<int, string>();
        static int _buttonIndex, _fieldIndex;
        static bool _inPass;

        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;

        public static GUISkin skin
        {
            get
            {
                if (Object.IsDead(_skin)) _skin = new GUISkin { name = "GameSkin" };
                return _skin;
            }
            set { _skin = value; }
        }

        public static bool Button(Rect position, Texture image)
        {
            return _inPass && _pressNow.Contains(_buttonIndex++);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            string fed;
            if (!_inPass || !_textNow.TryGetValue(_fieldIndex++, out fed) || fed == null) return text;
            return maxLength > 0 && fed.Length > maxLength ? fed.Substring(0, maxLength) : fed;
        }

        /// <summary>For the driver: the index-th Button (from 0) of the next OnGUI pass returns true.</summary>
        public static void PressButton(int index) { _pressNext.Add(index); }

        /// <summary>For the driver: the index-th TextField (from 0) of the next OnGUI pass returns text.</summary>
        public static void SetText(int index, string text) { _textNext[index] = text; }

        internal static void BeginPass()
        {
            _pressNow = _pressNext;
            _pressNext = new HashSet<int>();
            _textNow = _textNext;
            _textNext = new Dictionary<int, string>();
            _buttonIndex = _fieldIndex = 0;
            _inPass = true;
        }

        internal static void EndPass()
        {
            _inPass = false;
            _pressNow.Clear();
            _textNow.Clear();
        }

        internal static void Clear()
        {
            EndPass();
            _pressNext.Clear();
            _textNext.Clear();
            backgroundColor = contentColor = Color.white;
        }
    }
}
