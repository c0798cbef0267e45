// Plain stand-in of Unity's assets and Resources: blank placeholders named after the path (missing art), and
// prefab templates carrying the MonoBehaviour their last path segment names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Texture : Object {
		internal int w = 2, h = 2;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { w = width; h = height; }

		// Reads the size from a PNG header; the pixels are not kept.
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return data != null && data.Length > 0;
			w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			Sprite s = new Sprite { texture = texture, rect = rect, pivot = pivot };
			s.name = texture == null ? "" : texture.name;
			return s;
		}
	}

	public class AudioClip : Object { }

	public class RuntimeAnimatorController : Object { }

	public class AssetBundleManifest : Object { }

	public class TextAsset : Object {
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
	}

	public static class Resources {
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(Component).IsAssignableFrom(systemTypeInstance)) {
				GameObject prefab = (GameObject)Load(path, typeof(GameObject));
				return prefab.GetComponent(systemTypeInstance);
			}
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (cache.TryGetValue(key, out asset)) return asset;
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) asset = template(name);
			else if (systemTypeInstance == typeof(Texture)) asset = new Texture2D(2, 2);
			else {
				ConstructorInfo blank = systemTypeInstance.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				asset = blank != null ? (Object)blank.Invoke(null) : new Texture2D(2, 2);
			}
			asset.name = name;
			cache[key] = asset;
			return asset;
		}

		// A prefab template: never in the scene, never woken; Instantiate gives live copies.
		private static GameObject template(string name) {
			GameObject go = new GameObject(name, false);
			go.template = true;
			go.dormant = true;
			// The script of the prefab X is X, or XPrefab where the game has one: the prefab RummyGroupHolder
			// is a bar carrying RummyGroupHolderPrefab, its name being that of the script laying the bars out.
			Type script = scriptNamed(name + "Prefab") ?? scriptNamed(name);
			if (script != null) {
				Component c = go.addRaw(script);
				if (c != null) EngineRuntime.fill(c);
			}
			return go;
		}

		private static Type scriptNamed(string name) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					if (t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters) return t;
			}
			return null;
		}

		internal static void clear() { cache.Clear(); }
	}
}
