// Stand-in for UnityEngine's value types and services: Vector2/3, Quaternion, Color, Rect, Mathf, Debug (to
// standard error), Time (simulated), Application, Screen, Input (the host's back key), PlayerPrefs (a file under
// persistentDataPath), Resources (files beside the binaries), assets (TextAsset, Sprite, Texture2D, Material) and the
// yield instructions. Plain values: nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x, y, z, w;
        /// <summary>
        /// Rotation is stored only as Euler angles. Euler leaves x, y, z, w at 0, 0, 0, 1, and a
        /// quaternion built from components reports zero angles. Unity converts between the two.
        /// </summary>
        Vector3 euler;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; euler = Vector3.zero; }
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
        public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
        public static Quaternion Euler(Vector3 e) { return new Quaternion { w = 1, euler = e }; }
        /// <summary>
        /// Multiplying just adds the Euler angles, so (0, 90, 0) times (90, 0, 0) gives (90, 90, 0)
        /// here. Unity composes the two rotations.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(a.euler + b.euler); }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        /// <summary>
        /// Each channel is compared exactly here, unlike Unity's ==, which lets two colors differ
        /// by a tiny amount.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return "RGBA(" + r.ToString("F3", CultureInfo.InvariantCulture) + ", " + g.ToString("F3", CultureInfo.InvariantCulture) + ", " + b.ToString("F3", CultureInfo.InvariantCulture) + ", " + a.ToString("F3", CultureInfo.InvariantCulture) + ")"; }
    }

    [Serializable]
    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Math.Round(Mathf.Clamp01(c.r) * 255), (byte)Math.Round(Mathf.Clamp01(c.g) * 255), (byte)Math.Round(Mathf.Clamp01(c.b) * 255), (byte)Math.Round(Mathf.Clamp01(c.a) * 255));
        }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Only '#' followed by six or eight hex digits is accepted, with alpha FF when there are
        /// six. Unity also takes three- and four-digit forms and color names such as red. On
        /// failure, color is opaque black here.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#') return false;
            var hex = htmlString.Substring(1);
            if (hex.Length != 6 && hex.Length != 8) return false;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }
    }

    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true here, unlike Unity, where it is false in release builds outside the
        /// editor.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        /// <summary>
        /// Each frame is a fixed 1/30 s scaled by timeScale, unlike Unity, where deltaTime follows
        /// the real length of each frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
        public static float timeScale { get; set; } = 1f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataDir;
        internal static void SetDataPath(string path)
        {
            dataDir = path ?? Environment.GetEnvironmentVariable("BLOG_DATA_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Blog");
            Directory.CreateDirectory(dataDir);
        }
        public static string persistentDataPath { get { if (dataDir == null) SetDataPath(null); return dataDir; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>A setting: BLOG_INTERNET=none makes the device unreachable.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("BLOG_INTERNET") == "none"
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// This only sets quitRequested for the host to read, and the process goes on, unlike a
        /// Unity player build, which closes.
        /// </summary>
        public static void Quit() { quitRequested = true; Console.WriteLine("Application.Quit"); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
    public static class Screen
    {
        /// <summary>
        /// Size and dpi are fixed whatever the host, unlike Unity, which reports the device's
        /// screen; setting sleepTimeout only stores the value.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
        public static int sleepTimeout { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
        internal static void Press(KeyCode key) { pending.Add(key); }
        internal static void Clear() { down.Clear(); pending.Clear(); }
        internal static void EndFrame() { down.Clear(); down.UnionWith(pending); pending.Clear(); }
        /// <summary>
        /// A key is true only during the frame after the one in which Press ran, because EndFrame
        /// moves pending presses into down. Acceleration is always zero, unlike Unity's device
        /// accelerometer.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }
        static void Write() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
        /// <summary>
        /// Every change writes PlayerPrefs.json at once, unlike Unity, which writes on Save or
        /// quit.
        /// </summary>
        static void Set(string key, string value) { values[key] = value; Write(); }
        static string Get(string key, char type)
        {
            return values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Write(); }
        public static void DeleteAll() { values.Clear(); Write(); }
        public static void Save() { Write(); }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 1;
        public int height { get; protected set; } = 1;
    }
    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal byte[] png;
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (x + i < width && y + j < height) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); png = null; }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>The pixels as an RGBA PNG (or the loaded file's own bytes).</summary>
        public byte[] EncodeToPNG()
        {
            if (png != null) return png;
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var file = new MemoryStream();
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, (uint)width); BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = 6;
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", z.ToArray());
            Chunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            BigEndian(b, 0, (uint)data.Length); s.Write(b, 0, 4);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 0, ~crc); s.Write(b, 0, 4);
        }

        /// <summary>A 1x1 transparent PNG: the blank picture of a screen that nothing draws.</summary>
        internal static readonly byte[] BlankPng = new Texture2D(1, 1).EncodeToPNG();
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get { return new Rect(0, 0, texture?.width ?? 1, texture?.height ?? 1); } }
        /// <summary>
        /// The rect and pivot are ignored, and rect always covers the whole texture, unlike Unity,
        /// which keeps the given rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture?.name }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// A shader is always returned, even for an unknown name, unlike Unity, which returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Material() { }   // Instantiate's copy
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        /// <summary>
        /// Properties are only stored, so SetColor("_Color", ...) leaves color unchanged here,
        /// unlike Unity, where color reads the main color property.
        /// </summary>
        public void SetColor(string property, Color value) { props[property] = value; }
        public void SetFloat(string property, float value) { props[property] = value; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Loads what ships in the Resources folder beside the binaries.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Clear() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (cache.TryGetValue(key, out var hit)) return hit;
            Object asset = null;
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (Directory.Exists(dir))
            {
                var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
                if (file != null) asset = FromFile(file, type);
            }
            if (asset != null && !type.IsInstanceOfType(asset)) asset = null;
            cache[key] = asset;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            var list = new List<T>();
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir).OrderBy(f => f))
                    if (Load(Path.GetRelativePath(Root, Path.ChangeExtension(file, null)).Replace('\\', '/'), typeof(T)) is T t) list.Add(t);
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset loads at once and a finished request is returned, unlike Unity, which
            // completes the request over later frames.
            return new ResourceRequest { asset = Load(path, typeof(T)), isDone = true, progress = 1f };
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        static Object FromFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": case ".txt": case ".json": case ".bytes": case ".csv":
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
                case ".png": case ".jpg":
                    // The image is not decoded: the texture stays 1x1 with blank pixels and keeps
                    // the file's bytes for EncodeToPNG. Unity loads the image's real size and
                    // pixels.
                    var tex = new Texture2D(1, 1) { png = File.ReadAllBytes(file), name = name };
                    asset = type == typeof(Texture2D) || type == typeof(Texture) ? (Object)tex : new Sprite { texture = tex };
                    break;
                case ".wav":
                    var wav = File.ReadAllBytes(file);   // the length from the header's byte rate
                    asset = new AudioClip(name, (wav.Length - 44f) / System.BitConverter.ToInt32(wav, 28));
                    break;
                case ".ogg": case ".mp3":
                    asset = new AudioClip(name);
                    break;
                default:
                    return null;
            }
            asset.name = name;
            return asset;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is drawn: the capture is a blank picture written where the game asks.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, Texture2D.BlankPng);
        }
    }
}
