// Stand-in for the engine's static services: Time, Input, Screen, Application, Resources,
// PlayerPrefs (kept in a file), Debug (standard output), GUI, LayerMask, SystemInfo and Cursor.
// The state that a device would give (keys, touches, screen, network, language) is set by the host
// through the members marked "Host entry".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float realtimeSinceStartup;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }

        /// <summary>
        /// The delta is not capped, whereas Unity clamps deltaTime to Time.maximumDeltaTime.
        /// </summary>
        internal static void BeginFrame(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            realtimeSinceStartup += delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        Escape,
        Space,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        LeftAlt,
        Mouse0
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> framePressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> frameReleased = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition;

        /// <summary>Host entry: holds a key (or Mouse0) down, or lets it go, from the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }

        /// <summary>Host entry: the touches on the screen during the next frames.</summary>
        public static void SetTouches(params Touch[] current)
        {
            // Each touch keeps the phase it was given until replaced, so a Began touch reads as
            // Began every frame, unlike Unity, where Began lasts one frame.
            touches.Clear();
            touches.AddRange(current);
        }

        internal static void Reset()
        {
            held.Clear();
            heldLastFrame.Clear();
            framePressed.Clear();
            frameReleased.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            framePressed.Clear();
            frameReleased.Clear();
            framePressed.UnionWith(held.Except(heldLastFrame));
            frameReleased.UnionWith(heldLastFrame.Except(held));
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return framePressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return frameReleased.Contains(key); }

        /// <summary>
        /// Only button 0 answers; Unity also reports the right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }

        /// <summary>The virtual button "Fire1" is the left mouse button.</summary>
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && GetKey(KeyCode.Mouse0); }
        /// <summary>
        /// Any name but "Fire1" gives false, and "Fire1" ignores Left Ctrl, which Unity's default
        /// input settings also bind to it.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetKeyDown(KeyCode.Mouse0); }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && GetKeyUp(KeyCode.Mouse0); }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>Host entry: the screen's size in pixels.</summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        Arabic,
        Chinese,
        English,
        French,
        German,
        Italian,
        Russian,
        Spanish,
        Unknown
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static int loadedLevel = -1;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string absoluteURL { get { return string.Empty; } }

        /// <summary>Host entry: the device's network, platform and language.</summary>
        public static NetworkReachability internetReachability;
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage;

        /// <summary>Host entry (read): the pages opened, the scripts evaluated, and whether Quit was called.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static readonly List<string> EvaluatedScripts = new List<string>();
        public static bool QuitRequested;

        internal static void Reset()
        {
            loadedLevelName = string.Empty;
            loadedLevel = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = LanguageOf(CultureInfo.CurrentUICulture);
            OpenedURLs.Clear();
            EvaluatedScripts.Clear();
            QuitRequested = false;
        }

        static Application()
        {
            Reset();
        }

        static SystemLanguage LanguageOf(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ar": return SystemLanguage.Arabic;
                case "zh": return SystemLanguage.Chinese;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "it": return SystemLanguage.Italian;
                case "ru": return SystemLanguage.Russian;
                case "es": return SystemLanguage.Spanish;
                case "en":
                case "iv": return SystemLanguage.English;
                default: return SystemLanguage.Unknown;
            }
        }

        /// <summary>The scene switches at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            EngineHost.RequestScene(name);
        }

        public static void LoadLevel(int index)
        {
            EngineHost.RequestScene(EngineHost.SceneName(index));
        }

        /// <summary>
        /// Unity opens the page in a browser; here the URL is only logged and recorded.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            OpenedURLs.Add(url);
        }

        /// <summary>
        /// Unity runs the script in the hosting web page; here it is only logged and recorded.
        /// </summary>
        public static void ExternalEval(string script)
        {
            Debug.Log("ExternalEval: " + script);
            EvaluatedScripts.Add(script);
        }

        /// <summary>
        /// Unity closes the player; here the call only logs and sets QuitRequested.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitRequested = true;
        }
    }

    /// <summary>The device's activity indicator; this stand-in has no device, so nothing shows.</summary>
    public static class Handheld
    {
        public static void StartActivityIndicator()
        {
        }

        public static void StopActivityIndicator()
        {
        }
    }

    public static class SystemInfo
    {
        /// <summary>Host entry: the operating system's description, this machine's by default.</summary>
        public static string operatingSystem = Environment.OSVersion.ToString();
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes" };

        /// <summary>
        /// An object the host registered under the path, else a file under a Resources folder next
        /// to the assemblies (path without its last extension, as the engine names them), else null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (EngineHost.resources.TryGetValue(path, out asset))
                return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(folder))
                return null;
            string file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null)
                return null;
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (textExtensions.Contains(extension))
                asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            else if (extension == ".wav")
                asset = AudioClip.FromWave(Path.GetFileName(path), File.ReadAllBytes(file));
            else if (extension == ".png")
                asset = Texture2D.FromPng(Path.GetFileName(path), File.ReadAllBytes(file));
            else
                return null;
            EngineHost.resources[path] = asset;
            return asset;
        }

        /// <summary>
        /// When several files share the name, the first one found is loaded and a different type
        /// gives null, whereas Unity picks the asset of the requested type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// Returns nothing and frees nothing, so loaded assets stay in EngineHost.resources; Unity
        /// returns an AsyncOperation and releases unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> values;

        /// <summary>Host entry: the file the preferences are kept in; tests point it elsewhere.</summary>
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Write()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }

        /// <summary>
        /// The whole file is rewritten on every set, whereas Unity writes preferences only on Save
        /// or quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
            EngineHost.LogException(exception);
        }

        /// <summary>Pauses the editor; a built game has none, so nothing happens.</summary>
        public static void Break()
        {
        }

        /// <summary>Lines are drawn in the editor's scene view only; nothing is drawn here.</summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class GUI
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>Host entry: presses the GUI button with this label during the next frame.</summary>
        public static void Press(string label)
        {
            pressed.Add(label);
        }

        /// <summary>
        /// The position is ignored and nothing is drawn; a press is matched by label, so every
        /// button with that label gives true.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return pressed.Contains(text);
        }

        /// <summary>Nothing is drawn.</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        static LayerMask()
        {
            Reset();
        }

        internal static void Reset()
        {
            layers.Clear();
            layers["Default"] = 0;
            layers["TransparentFX"] = 1;
            layers["Ignore Raycast"] = 2;
            layers["Water"] = 4;
            layers["UI"] = 5;
            // The project's own layers, one "number name" a line, kept beside the scripts.
            string settings = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt");
            if (File.Exists(settings))
                foreach (string line in File.ReadAllLines(settings))
                    layers[line.Substring(line.IndexOf(' ') + 1)] = int.Parse(line.Substring(0, line.IndexOf(' ')));
        }

        public static int NameToLayer(string layerName)
        {
            int layer;
            return layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        /// <summary>Host entry (read): the texture the cursor shows; nothing is drawn.</summary>
        public static Texture2D current;

        /// <summary>
        /// The hotspot and cursor mode are ignored; only the texture is kept.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            current = texture;
        }
    }
}
