// Stand-in for the Unity engine (UnityEngine): Resources.Load from Resources/ folders, with
// prefabs read from the plain-text prefab layout format (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Resources.Load reads loose files, first from folders added by the host and then from
	/// Resources beside the program, rather than from packed build data. Prefabs come from a text
	/// layout that PrefabLayout builds while Engine.buildingAsset is set. Each result is cached by
	/// type and path until the folders change or the engine resets.
	/// </summary>
	public static class Resources
	{
		static readonly List<string> folders = new List<string>();
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".xml", ".txt", ".json", ".bytes", ".csv" };

		static Resources() { Engine.ResetHooks += () => cache.Clear(); }

		/// <summary>Host call (not Unity API): a folder searched before Resources/ beside the game.</summary>
		public static void AddFolder(string dir) { folders.Insert(0, dir); cache.Clear(); }
		public static void ClearFolders() { folders.Clear(); cache.Clear(); }

		static IEnumerable<string> Roots()
		{
			foreach (var f in folders) yield return f;
			yield return Path.Combine(AppContext.BaseDirectory, "Resources");
		}

		static string FindFile(string path, Func<string, bool> extOk)
		{
			foreach (var root in Roots())
			{
				string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
				if (!Directory.Exists(dir)) continue;
				string name = Path.GetFileName(path);
				var hit = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && extOk(Path.GetExtension(f).ToLowerInvariant()));
				if (hit != null) return hit;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A missing asset gives null, as in Unity.</summary>
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			if (cache.TryGetValue(key, out var hit)) return hit;
			Object result = null;
			string file;
			// Only the types named in these branches are found; any other type gives null even
			// when a matching file exists, where Unity would load an asset of that type.
			if ((type == typeof(Object) || type == typeof(GameObject)) && (file = FindFile(path, e => e == ".prefab")) != null)
				result = PrefabLayout.Read(file);
			else if ((type == typeof(Object) || type == typeof(TextAsset)) && (file = FindFile(path, e => textExt.Contains(e))) != null)
				result = new TextAsset(File.ReadAllBytes(file));
			else if ((type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)) && (file = FindFile(path, e => e != ".prefab" && !textExt.Contains(e))) != null)
			{
				var tex = new Texture2D(1, 1) { name = Path.GetFileName(path) };
				tex.LoadImage(File.ReadAllBytes(file));
				result = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
			}
			else if (type == typeof(AudioClip) && (file = FindFile(path, e => e != ".prefab" && !textExt.Contains(e))) != null)
				result = new AudioClip { name = Path.GetFileName(path) };
			if (result != null) { result.name = Path.GetFileName(path); cache[key] = result; }
			return result;
		}
	}

	/// <summary>
	/// Reads a prefab layout: one object a line, "path [-] [Type [field=value ...]] ...", the root
	/// as ".". The objects made are assets: they run no scripts until instantiated. An array or list
	/// value is split on '|' when it holds one (elements that hold commas), else on ','.
	/// </summary>
	static class PrefabLayout
	{
		internal static GameObject Read(string file)
		{
			var objects = new Dictionary<string, GameObject>();
			var assigns = new List<(Component comp, string field, string value)>();
			Engine.buildingAsset = true;
			try
			{
				var root = new GameObject(Path.GetFileNameWithoutExtension(file));
				objects["."] = root;
				foreach (var raw in File.ReadAllLines(file))
				{
					var words = Split(raw);
					if (words.Count == 0 || words[0].StartsWith("#")) continue;
					var go = Get(objects, words[0]);
					Component last = null;
					foreach (var w in words.Skip(1))
					{
						int eq = w.IndexOf('=');
						if (w == "-") go.active = false;
						else if (eq > 0) assigns.Add((last, w.Substring(0, eq), w.Substring(eq + 1)));
						else last = go.AddComponent(FindType(w, file));
					}
				}
				foreach (var (comp, field, value) in assigns) Assign(comp, field, value, objects, file);
				return root;
			}
			finally { Engine.buildingAsset = false; }
		}

		static List<string> Split(string line)
		{
			var words = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				if (char.IsWhiteSpace(line[i])) { i++; continue; }
				var sb = new System.Text.StringBuilder();
				bool quoted = false;
				while (i < line.Length && (quoted || !char.IsWhiteSpace(line[i])))
				{
					if (line[i] == '"') quoted = !quoted; else sb.Append(line[i]);
					i++;
				}
				words.Add(sb.ToString());
			}
			return words;
		}

		static GameObject Get(Dictionary<string, GameObject> objects, string path)
		{
			if (objects.TryGetValue(path, out var go)) return go;
			int slash = path.LastIndexOf('/');
			var parent = slash < 0 ? objects["."] : Get(objects, path.Substring(0, slash));
			go = new GameObject(path.Substring(slash + 1));
			go.transform.SetParentRaw(parent.transform);
			return objects[path] = go;
		}

		static readonly Dictionary<string, Type> known = new Dictionary<string, Type>();

		static Type FindType(string name, string file)
		{
			if (known.TryGetValue(name, out var hit)) return hit;
			var stubs = typeof(Component).Assembly;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm != stubs && !asm.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name)) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				var t = types.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) return known[name] = t;
			}
			throw new InvalidDataException(file + ": no component type " + name);
		}

		static void Assign(Component comp, string name, string value, Dictionary<string, GameObject> objects, string file)
		{
			if (comp == null) throw new InvalidDataException(file + ": " + name + "= comes before any component");
			var type = comp.GetType();
			var f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var p = f == null ? type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public) : null;
			Type ft = f?.FieldType ?? p?.PropertyType ?? throw new InvalidDataException(file + ": " + type.Name + " has no field " + name);
			object v = Convert(ft, value, objects, file);
			if (f != null) f.SetValue(comp, v); else p.SetValue(comp, v);
		}

		static object Convert(Type ft, string value, Dictionary<string, GameObject> objects, string file)
		{
			Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
			if (elem != null)
			{
				var items = value.Length == 0 ? new string[0] : value.Split(value.IndexOf('|') >= 0 ? '|' : ',');
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
				foreach (var it in items) list.Add(Convert(elem, it, objects, file));
				if (!ft.IsArray) return list;
				var arr = Array.CreateInstance(elem, list.Count);
				list.CopyTo(arr, 0);
				return arr;
			}
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if (!objects.TryGetValue(value, out var go)) throw new InvalidDataException(file + ": no object " + value);
				if (ft == typeof(GameObject)) return go;
				return go.GetComponent(ft) ?? throw new InvalidDataException(file + ": " + value + " has no " + ft.Name);
			}
			if (ft == typeof(string)) return value;
			if (ft == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
			if (ft == typeof(float)) return float.Parse(value, CultureInfo.InvariantCulture);
			if (ft == typeof(bool)) return bool.Parse(value);
			if (ft.IsEnum) return Enum.Parse(ft, value);
			if (ft == typeof(Color)) { var c = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray(); return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f); }
			throw new InvalidDataException(file + ": cannot read " + ft.Name + " from " + value);
		}
	}
}
