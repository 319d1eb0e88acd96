// Stand-in for Unity's Resources: a prefab is built from the game's text layout of the same name
// (src/Resources/NAME.txt, embedded in the game's assembly); sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue((path, typeof(T)), out Object asset))
            {
                // Where Unity returns null for a path with no asset, a prefab name with no
                // embedded text throws FileNotFoundException here, and any other type yields a new
                // blank object for any path, named by that path.
                asset = typeof(T) == typeof(GameObject) ? Build(path) : (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = path;
                loaded[(path, typeof(T))] = asset;
            }
            return (T)asset;
        }

        internal static string ReadText(string name, out Assembly owner)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Stream stream = assembly.GetManifestResourceStream(name);
                if (stream != null)
                {
                    owner = assembly;
                    return new StreamReader(stream).ReadToEnd();
                }
            }
            throw new FileNotFoundException("No resource " + name);
        }

        /// <summary>
        /// One line an object: its path below the root ("." for the root itself), local position
        /// x,y, size w,h, then its components, each "Type" or "Type(field=value;field=value)".
        /// </summary>
        static GameObject Build(string name)
        {
            string text = ReadText(name, out Assembly owner);
            Type[] types = owner.GetTypes().Concat(typeof(Object).Assembly.GetTypes()).ToArray();
            GameObject root = null;
            foreach (string[] words in text.Split('\n').Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
            {
                GameObject gameObject = new GameObject(words[0].Split('/').Last(), false);
                root ??= gameObject;
                if (gameObject != root)
                {
                    int cut = words[0].LastIndexOf('/');
                    gameObject.transform.SetParent(cut < 0 ? root.transform : root.transform.Find(words[0].Substring(0, cut)), false);
                }
                RectTransform rect = (RectTransform)gameObject.transform;
                rect.localPosition = (Vector2)Parse(words[1], typeof(Vector2));
                rect.sizeDelta = (Vector2)Parse(words[2], typeof(Vector2));
                foreach (string spec in words.Skip(3))
                {
                    string[] parts = spec.TrimEnd(')').Split('(');
                    Component component = gameObject.AddComponent(types.First(t => t.Name == parts[0]));
                    foreach (string[] pair in parts.Skip(1).SelectMany(p => p.Split(';')).Select(p => p.Split('=', 2)))
                    {
                        FieldInfo field = component.GetType().GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        field.SetValue(component, Parse(pair[1], field.FieldType));
                    }
                }
            }
            return root;
        }

        static object Parse(string value, Type type)
        {
            if (type == typeof(Vector2))
            {
                float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return new Vector2(xy[0], xy[1]);
            }
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
