// Stand-in for Unity's asset and storage classes: Sprite (a name only: blank placeholder art), Texture2D
// (a real PNG through System.Drawing), WWW (the bytes of an APK entry named as jar:file://APK!/assets/NAME),
// PlayerPrefs (saved as JSON to a file in Application.persistentDataPath) and JsonUtility (through Newtonsoft.Json).
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        private int width;
        private int height;
        private Color32[] pixels;

        /// <summary>
        /// Format and mipChain are ignored in this stub; pixels stay unset until SetPixels32, which
        /// here keeps the caller's array where Unity copies the colours into the texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void SetPixels32(Color32[] colors)
        {
            pixels = colors;
        }

        // Unity's pixels run from the bottom row up.
        public byte[] EncodeToPNG()
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                for (int i = 0; i < pixels.Length; i++)
                {
                    Color32 pixel = pixels[i];
                    bitmap.SetPixel(i % width, height - 1 - i / width, System.Drawing.Color.FromArgb(pixel.r, pixel.g, pixel.b));
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }

    public class WWW
    {
        public bool isDone = true;
        public byte[] bytes;

        /// <summary>
        /// Unity's WWW loads in the background and takes web and file URLs; this stub reads only a
        /// jar:file entry, at once in the constructor, so isDone is true from the start.
        /// </summary>
        public WWW(string url)
        {
            string path = url.Substring("jar:file://".Length);
            int entry = path.IndexOf("!/");
            using (ZipArchive apk = ZipFile.OpenRead(path.Substring(0, entry)))
            using (Stream stream = apk.GetEntry(path.Substring(entry + 2)).Open())
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                bytes = memory.ToArray();
            }
        }
    }

    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, "prefs.json");
        }

        // The player host calls it at start: the prefs are read again from Application.persistentDataPath.
        public static void Load()
        {
            store = File.Exists(FilePath()) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath())) : new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath(), JsonConvert.SerializeObject(store));
        }

        public static bool HasKey(string key)
        {
            return store.ints.ContainsKey(key) || store.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return store.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            store.ints[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return store.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            store.strings[key] = value;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
