// Stand-in for the Unity engine (not Unity's code): loading of assets and web requests, written from
// the game's callers. There are no prefab, sound or picture files: a prefab is a blank placeholder
// GameObject named after its path (holding the children and scripts that a <path>.prefab text lists,
// where the code counts a prefab's children or relies on a script it holds), a clip or texture is named
// after its path; a TextAsset reads the file under src/Assets/Resources/, and WWW really fetches http://
// and file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes ?? new byte[0];
        }

        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_bytes; } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Every clip lasts one second in this stub, whatever the sound, unlike Unity, which gives
        /// the clip's real length.
        /// </summary>
        public float length { get { return 1f; } }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string ResourcesFolder { get { return Application.dataPath + "/Resources"; } }

        internal static string FindFile(string path)
        {
            string folder = Path.GetDirectoryName(Path.Combine(ResourcesFolder, path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(folder))
                return null;
            foreach (string f in Directory.GetFiles(folder))
                if (Path.GetFileNameWithoutExtension(f) == file || Path.GetFileName(f) == file)
                    return f;
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.Name);
            Object found;
            if (loaded.TryGetValue(key, out found) && found != null)
                return found;
            found = Make(path, type, FindFile(path));
            if (found != null)
                loaded[key] = found;
            return found;
        }

        internal static Object Make(string path, Type type, string file)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset) || (type == null && file != null && !file.EndsWith(".prefab")))
                return file == null ? null : new TextAsset(name, File.ReadAllBytes(file));
            if (type == typeof(AudioClip))
                return new AudioClip(name);
            if (type == typeof(Texture) || type == typeof(Texture2D))
                return new Texture2D(1, 1) { name = name };
            // Any other asset type is built blank by reflection for any path, even one with no
            // asset, where Unity's Resources.Load gives null.
            if (type != null && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            // A path with no asset still gets a blank placeholder here, unlike Unity, where
            // Resources.Load gives null for it.
            GameObject prefab = new GameObject(name, false);
            FillPrefab(prefab, Path.Combine(ResourcesFolder, path + ".prefab"));
            if (type != null && typeof(Component).IsAssignableFrom(type))
                return prefab.GetComponent(type);
            return prefab;
        }

        // A prefab's text lists the children its placeholder holds, one path a line ("." is the prefab
        // itself), each followed by the scripts that object holds and the fields set on them in the prefab:
        // "Background/Parent/LevelItem1", "Panel/roundAnim/wave FightSceneWaveAnim",
        // "Background/Background MoveBackground parent=Background/Parent". A field that holds an object
        // names its path in the prefab; a script's property is set the same way ("Finger CreateRuntime
        // enabled=False"), and "active=False" before any script marks an object the prefab holds inactive.
        static void FillPrefab(GameObject prefab, string file)
        {
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#"))
                    continue;
                GameObject child = PrefabObject(prefab, parts[0]);
                Component script = null;
                for (int i = 1; i < parts.Length; i++)
                {
                    int eq = parts[i].IndexOf('=');
                    if (eq < 0)
                    {
                        script = child.AddComponent(parts[i]);
                        continue;
                    }
                    string key = parts[i].Substring(0, eq);
                    string value = parts[i].Substring(eq + 1);
                    if (script == null && key == "active")
                    {
                        child.SetActive(bool.Parse(value));
                        continue;
                    }
                    System.Reflection.FieldInfo field = script.GetType().GetField(key);
                    if (field == null)
                    {
                        System.Reflection.PropertyInfo property = script.GetType().GetProperty(key);
                        property.SetValue(script, Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                        continue;
                    }
                    if (field.FieldType == typeof(GameObject))
                        field.SetValue(script, PrefabObject(prefab, value));
                    else if (typeof(Component).IsAssignableFrom(field.FieldType))
                        field.SetValue(script, PrefabObject(prefab, value).GetComponent(field.FieldType));
                    else
                        field.SetValue(script, Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        static GameObject PrefabObject(GameObject prefab, string path)
        {
            return path == "." ? prefab : prefab.transform.Find(path).gameObject;
        }

        /// <summary>
        /// Empty here, so the loaded cache keeps every asset, while Unity frees the assets that are
        /// no longer referenced.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        public static void UnloadAsset(Object asset)
        {
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public AssetBundle(string name)
        {
            this.name = name;
        }

        public Object mainAsset { get { return Load(name); } }

        public Object Load(string assetName)
        {
            return Load(assetName, typeof(GameObject));
        }

        public Object Load(string assetName, Type type)
        {
            string key = assetName + "|" + type.Name;
            Object o;
            if (!assets.TryGetValue(key, out o))
            {
                // Any name gives an asset here, an empty text or a blank placeholder when nothing
                // matches, unlike Unity, where a name missing from the bundle gives null.
                o = Resources.Make(assetName, type, type == typeof(TextAsset) ? Resources.FindFile(assetName) : null);
                if (o == null && type == typeof(TextAsset))
                    o = new TextAsset(assetName, null);
                assets[key] = o;
            }
            return o;
        }

        public T LoadAsset<T>(string assetName) where T : Object
        {
            return Load(assetName, typeof(T)) as T;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            assets.Clear();
        }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests fail after ten seconds here, but Unity's WWW has no such timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<WWW> pending = new List<WWW>();
        readonly string m_url;
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;
        AssetBundle m_bundle;

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data)
        {
        }

        public WWW(string url, byte[] postData)
        {
            m_url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                lock (pending)
                    pending.Add(this);
                Task.Run(() => Fetch(postData));
            }
            else if (url.StartsWith("file:"))
            {
                string path = url.Substring(5).TrimStart('/');
                if (!Path.IsPathRooted(path))
                    path = "/" + path;
                if (File.Exists(path))
                    m_bytes = File.ReadAllBytes(path);
                else
                    m_error = "Couldn't open file " + path;
                m_done = true;
            }
            else
            {
                m_error = "unsupported URL " + url;
                m_done = true;
            }
        }

        void Fetch(byte[] postData)
        {
            try
            {
                // The body is posted with no Content-Type header, where Unity's WWW with a WWWForm
                // sends it as application/x-www-form-urlencoded.
                HttpResponseMessage resp = postData == null
                    ? client.GetAsync(m_url).Result
                    : client.PostAsync(m_url, new ByteArrayContent(postData)).Result;
                m_bytes = resp.Content.ReadAsByteArrayAsync().Result;
                if (!resp.IsSuccessStatusCode)
                    m_error = ((int)resp.StatusCode) + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                m_error = (e.InnerException ?? e).Message;
            }
            m_done = true;
        }

        // A request answers by the next frame: the frame waits for the requests sent before it.
        internal static void WaitPending()
        {
            WWW[] list;
            lock (pending)
            {
                list = pending.ToArray();
                pending.Clear();
            }
            foreach (WWW w in list)
                while (!w.m_done)
                    System.Threading.Thread.Sleep(1);
        }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, unlike Unity, which reports the fraction downloaded so
        /// far.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }

        public AssetBundle assetBundle
        {
            get
            {
                // The downloaded bytes are not read, and the bundle is only named after the URL's
                // file name, while Unity builds the bundle from the downloaded data.
                if (m_bundle == null)
                    m_bundle = new AssetBundle(Path.GetFileNameWithoutExtension(m_url));
                return m_bundle;
            }
        }

        /// <summary>
        /// Empty here, while Unity's Dispose aborts a running request and frees it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0)
                body.Append('&');
            body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        public void AddField(string fieldName, int value)
        {
            AddField(fieldName, value.ToString());
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
    }
}
