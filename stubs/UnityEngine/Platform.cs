// Stand-in of the Unity engine API (UnityEngine): PlayerPrefs (a text file), WWW (real HTTP to a
// mapped local host), Debug (standard output), Input (touches fed by the driver), Screen,
// SystemInfo and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Key/value store kept in a text file (one "kind TAB key TAB value" line per key, escaped).
    /// Writes are deferred: flushed at the end of each frame, on Save, on Quit and at process exit.
    /// </summary>
    public static class PlayerPrefs
    {
        sealed class Entry
        {
            internal char kind;
            internal string text;
        }

        static readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
        static string _path;
        static bool _loaded;
        static bool _dirty;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => FlushIfDirty();
        }

        /// <summary>The file; default PLAYERPREFS_FILE, else playerprefs.txt in the working folder. Setting it loads that file.</summary>
        public static string Path
        {
            get
            {
                EnsureLoaded();
                return _path;
            }
            set
            {
                FlushIfDirty();
                _path = value;
                Load();
            }
        }

        /// <summary>Every key with its value as text, sorted by key.</summary>
        public static IReadOnlyList<KeyValuePair<string, string>> All
        {
            get
            {
                EnsureLoaded();
                List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                foreach (KeyValuePair<string, Entry> e in _entries) list.Add(new KeyValuePair<string, string>(e.Key, e.Value.text));
                list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
                return list.AsReadOnly();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Entry e = Find(key, 'i');
            int v;
            return e != null && int.TryParse(e.text, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            Entry e = Find(key, 'f');
            float v;
            return e != null && float.TryParse(e.text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            Entry e = Find(key, 's');
            return e != null ? e.text : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return _entries.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            _entries.Clear();
            _dirty = true;
        }

        public static void Save()
        {
            EnsureLoaded();
            Write();
        }

        internal static void FlushIfDirty()
        {
            if (_loaded && _dirty) Write();
        }

        static Entry Find(string key, char kind)
        {
            EnsureLoaded();
            Entry e;
            return key != null && _entries.TryGetValue(key, out e) && e.kind == kind ? e : null;
        }

        static void Set(string key, char kind, string text)
        {
            EnsureLoaded();
            _entries[key] = new Entry { kind = kind, text = text };
            _dirty = true;
        }

        static void EnsureLoaded()
        {
            if (_loaded) return;
            string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            _path = string.IsNullOrEmpty(env) ? System.IO.Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt") : env;
            Load();
        }

        static void Load()
        {
            _entries.Clear();
            _dirty = false;
            _loaded = true;
            if (!File.Exists(_path)) return;
            foreach (string line in File.ReadAllLines(_path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1) continue;
                _entries[Unescape(parts[1])] = new Entry { kind = parts[0][0], text = Unescape(parts[2]) };
            }
        }

        static void Write()
        {
            List<string> keys = new List<string>(_entries.Keys);
            keys.Sort(string.CompareOrdinal);
            StringBuilder sb = new StringBuilder();
            foreach (string k in keys)
                sb.Append(_entries[k].kind).Append('\t').Append(Escape(k)).Append('\t').Append(Escape(_entries[k].text)).Append('\n');
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string tmp = _path + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, _path, true);
            _dirty = false;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
        }
    }

    /// <summary>
    /// An HTTP request started at construction. The URL's host is replaced through HostMap (host, or
    /// "*", to "host:port" or "scheme://host:port"), so requests reach a local stand-in, never the
    /// address the code names; path and query are kept.
    /// </summary>
    public sealed class WWW
    {
        static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>From WWW_HOSTS ("host1=127.0.0.1:8081;*=127.0.0.1:8080"); default "*" to 127.0.0.1:8080.</summary>
        public static Dictionary<string, string> HostMap { get; set; } = ParseHostMap(Environment.GetEnvironmentVariable("WWW_HOSTS"));

        volatile bool _done;
        byte[] _bytes;
        string _error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            HttpContent content = form == null ? null : form.BuildContent();
            string target;
            try
            {
                target = MapUrl(url);
            }
            catch (Exception e)
            {
                _error = e.Message;
                _done = true;
                return;
            }
            Task.Run(() => Fetch(target, content));
        }

        public bool isDone { get { return _done; } }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done && _bytes != null ? _bytes : new byte[0]; } }
        public string text { get { return _done && _bytes != null ? Encoding.UTF8.GetString(_bytes) : ""; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        async Task Fetch(string url, HttpContent content)
        {
            try
            {
                HttpResponseMessage response = content == null ? await _http.GetAsync(url) : await _http.PostAsync(url, content);
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (TaskCanceledException)
            {
                _error = "Request timed out";
            }
            catch (Exception e)
            {
                _error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                _done = true;
            }
        }

        static string MapUrl(string url)
        {
            Uri uri = new Uri(url);
            Dictionary<string, string> map = HostMap ?? new Dictionary<string, string>();
            string target;
            if (!map.TryGetValue(uri.Host, out target) && !map.TryGetValue("*", out target)) target = "127.0.0.1:8080";
            string scheme = "http";
            int sep = target.IndexOf("://", StringComparison.Ordinal);
            if (sep >= 0)
            {
                scheme = target.Substring(0, sep);
                target = target.Substring(sep + 3);
            }
            return scheme + "://" + target.TrimEnd('/') + uri.PathAndQuery;
        }

        static Dictionary<string, string> ParseHostMap(string spec)
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(spec))
            {
                map["*"] = "127.0.0.1:8080";
                return map;
            }
            foreach (string part in spec.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0) map[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
            return map;
        }
    }

    /// <summary>Form fields and files, posted as multipart/form-data.</summary>
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> _files = new List<Tuple<string, byte[], string, string>>();

        public WWWForm() { }

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType = null)
        {
            _files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        internal HttpContent BuildContent()
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in _fields) content.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            foreach (Tuple<string, byte[], string, string> f in _files)
            {
                ByteArrayContent part = new ByteArrayContent(f.Item2);
                part.Headers.ContentType = new MediaTypeHeaderValue(f.Item4);
                content.Add(part, f.Item1, f.Item3);
            }
            return content;
        }
    }

    /// <summary>Messages go to standard output; warnings and errors are prefixed.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("WARNING: " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + Text(message)); }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        readonly int _fingerId;
        readonly Vector2 _position;
        readonly TouchPhase _phase;

        /// <summary>For the driver: a touch to feed through Input.Feed.</summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            _fingerId = fingerId;
            _position = position;
            _phase = phase;
        }

        public int fingerId { get { return _fingerId; } }
        public Vector2 position { get { return _position; } }
        public TouchPhase phase { get { return _phase; } }
    }

    /// <summary>Touches are what the driver feeds, for the next frame only.</summary>
    public static class Input
    {
        static readonly Touch[] None = new Touch[0];
        static Touch[] _pending;
        static Touch[] _current = None;

        public static Touch[] touches { get { return (Touch[])_current.Clone(); } }

        /// <summary>True when a fed touch with that finger id began this frame.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            foreach (Touch t in _current)
                if (t.fingerId == button && t.phase == TouchPhase.Began) return true;
            return false;
        }

        /// <summary>For the driver: the touches of the next frame.</summary>
        public static void Feed(params Touch[] touches) { _pending = touches == null ? None : (Touch[])touches.Clone(); }

        internal static void BeginFrame()
        {
            _current = _pending ?? None;
            _pending = null;
        }

        internal static void EndFrame() { _current = None; }

        internal static void Clear()
        {
            _pending = null;
            _current = None;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable and fixed at 1280 by 720 in this stub; in Unity both are read-only and report
        /// the actual screen or window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 2048 in this stub, whereas Unity reports the device's system memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 2048; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs a line in this stub, where Unity makes the device vibrate.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld.Vibrate()"); }
    }
}
