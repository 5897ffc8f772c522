// Stand-in for Unity's assets and the components the game touches: Resources reads the files
// copied under Resources/ beside the program (.json/.txt text, blank .png textures, .prefab blank
// objects, .ttf fonts, .wav clips); Camera, colliders, Animator, CanvasGroup and AudioSource keep
// their values and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Rect and pivot are dropped here; Unity's sprite keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder that stands for the build's Resources: Resources/ beside the program.</summary>
        static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var asset)) return asset;
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                switch (Path.GetExtension(file))
                {
                    case ".json":
                    case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                    // Every .png loads as a 4 by 4 texture; Unity gives the image's own size.
                    case ".png": asset = new Texture2D(4, 4); break;
                    case ".prefab": asset = new GameObject(name) { prefab = true, keep = true }; break;
                    case ".ttf": asset = new Font(); break;
                    case ".wav": asset = new AudioClip(); break;
                    default: continue;
                }
                asset.name = name;
                return cache[path] = asset;
            }
            return null;
        }
    }

    public class Camera : Behaviour { }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
    }
}
