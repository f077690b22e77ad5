// Stand-in for UnityEngine.Resources: loads from the "Resources" folder beside the program (JSON data objects, text, blank sounds and textures).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static List<Type> scriptableTypes;

		internal static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + type.FullName;
			Object found;
			if (loaded.TryGetValue(key, out found) && found != null) return found;
			found = Read(path, type);
			if (found != null) loaded[key] = found;
			return found;
		}

		internal static void Reset()
		{
			loaded.Clear();
		}

		static Object Read(string path, Type type)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full);
			string file = Path.GetFileName(full);
			if (!Directory.Exists(dir) || file.Length == 0) return null;
			string[] files = Directory.GetFiles(dir, file + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files) {
				if (Path.GetFileNameWithoutExtension(f) != file) continue;
				Object o = ReadFile(f, type);
				if (o != null) {
					o.name = file;
					return o;
				}
			}
			return null;
		}

		static Object ReadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			// Unity builds data objects from its own serialized assets, but this stub reads them
			// from a JSON file and fills fields by name. When the asked type is abstract or is
			// ScriptableObject itself, it picks the concrete data class whose fields match the
			// most keys, and on a tie the one with fewer fields.
			if (ext == ".json" && (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type))) {
				ScriptableObject so = ReadScriptable(file, type);
				if (so != null) return so;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)) && (ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".csv" || ext == ".xml")) {
				TextAsset t = new TextAsset();
				t.m_Text = File.ReadAllText(file);
				return t;
			}
			bool sound = ext == ".wav" || ext == ".ogg" || ext == ".mp3" || ext == ".aif";
			bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".psd";
			// Unlike Unity, the file's data is never decoded: a matching file gives a clip from
			// AudioClip.Create with 44100 samples, one channel at 44100 Hz, and asking for
			// AudioClip itself accepts a file of any extension.
			if (type == typeof(AudioClip) || (sound && type.IsAssignableFrom(typeof(AudioClip)))) {
				return AudioClip.Create(Path.GetFileNameWithoutExtension(file), 44100, 1, 44100, false);
			}
			if (type == typeof(Texture) || type == typeof(Texture2D) || (image && type.IsAssignableFrom(typeof(Texture2D)))) {
				// Every image loads as a new 2x2 Texture2D, not with the file's pixels and size as
				// in Unity.
				return new Texture2D(2, 2);
			}
			return null;
		}

		// A data object: the asked type, or (asked for a base type or none) the data class whose fields the file names.
		static ScriptableObject ReadScriptable(string file, Type type)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })) {
				JsonElement root = doc.RootElement;
				if (root.ValueKind != JsonValueKind.Object) return null;
				Type soType = type;
				if (soType.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(soType) || soType == typeof(ScriptableObject)) {
					soType = Guess(root, soType);
				}
				if (soType == null) return null;
				ScriptableObject so = ScriptableObject.Make(soType);
				SetFields(so, root);
				so.Wake();
				return so;
			}
		}

		static Type Guess(JsonElement root, Type asked)
		{
			if (scriptableTypes == null) {
				scriptableTypes = new List<Type>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] types;
					try {
						types = a.GetTypes();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types;
					}
					foreach (Type t in types) {
						if (t != null && !t.IsAbstract && !t.ContainsGenericParameters && typeof(ScriptableObject).IsAssignableFrom(t)) scriptableTypes.Add(t);
					}
				}
			}
			Type best = null;
			int bestScore = 0;
			int bestFields = 0;
			foreach (Type t in scriptableTypes) {
				if (!asked.IsAssignableFrom(t)) continue;
				int score = 0;
				foreach (JsonProperty p in root.EnumerateObject()) {
					if (FindField(t, p.Name) != null) score++;
				}
				int fields = t.GetFields(AllFields).Length;
				if (score > bestScore || (score == bestScore && score > 0 && fields < bestFields)) {
					best = t;
					bestScore = score;
					bestFields = fields;
				}
			}
			return best;
		}

		static FieldInfo FindField(Type t, string name)
		{
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType) {
				FieldInfo f = k.GetField(name, AllFields | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic && !f.IsLiteral) return f;
			}
			return null;
		}

		static void SetFields(object obj, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject()) {
				FieldInfo f = FindField(obj.GetType(), p.Name);
				if (f == null || p.Value.ValueKind == JsonValueKind.Null) continue;
				f.SetValue(obj, Convert(p.Value, f.FieldType));
			}
		}

		static object Convert(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t.IsEnum) {
				if (e.ValueKind == JsonValueKind.String) {
					string s = e.GetString();
					long n;
					if (long.TryParse(s, out n)) return Enum.ToObject(t, n);
					return Enum.Parse(t, s, true);
				}
				return Enum.ToObject(t, e.GetInt64());
			}
			if (t == typeof(bool)) {
				if (e.ValueKind == JsonValueKind.True) return true;
				if (e.ValueKind == JsonValueKind.False) return false;
				return e.GetDouble() != 0;
			}
			if (t.IsPrimitive || t == typeof(decimal)) {
				double d = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), System.Globalization.CultureInfo.InvariantCulture) : e.GetDouble();
				if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return System.Convert.ChangeType(d, t);
				return System.Convert.ChangeType(Math.Round(d), t);
			}
			if (t.IsArray) {
				Type et = t.GetElementType();
				int n = e.GetArrayLength();
				Array a = Array.CreateInstance(et, n);
				int i = 0;
				foreach (JsonElement x in e.EnumerateArray()) a.SetValue(Convert(x, et), i++);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in e.EnumerateArray()) list.Add(Convert(x, et));
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), t) : null;
			}
			if (e.ValueKind != JsonValueKind.Object) return t.IsValueType ? Activator.CreateInstance(t) : null;
			object obj = Activator.CreateInstance(t, true);
			if (!t.IsValueType) Serialization.Fill(obj, 1);
			SetFields(obj, e);
			return obj;
		}
	}
}
