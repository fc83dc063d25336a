// Stand-in for Unity: UnityEngine.Resources (prefabs registered by the host, then files under the Resources folders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".xml", ".txt", ".bytes", ".json" };
		static readonly string[] s_TextureExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly string[] s_AudioExtensions = { ".wav", ".ogg", ".mp3" };

		internal static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static void Reset()
		{
			s_Prefabs.Clear();
			s_Cache.Clear();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object prefab;
			if (s_Prefabs.TryGetValue(path, out prefab) && prefab)
			{
				if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
				if (prefab is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
					return ((GameObject)prefab).GetComponent(systemTypeInstance);
			}
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
			Object asset = LoadFile(path, systemTypeInstance);
			if (asset != null) s_Cache[key] = asset;
			return asset;
		}

		/// <summary>
		/// Loads at once and marks the request complete before returning it; in Unity the request
		/// finishes on a later frame.
		/// </summary>
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			ResourceRequest request = new ResourceRequest();
			request.m_Asset = Load(path, typeof(T));
			request.Complete();
			return request;
		}

		/// <summary>
		/// Only drops the cache entries that hold the asset, so the object stays usable; Unity
		/// frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, Object> pair in s_Cache)
				if (ReferenceEquals(pair.Value, assetToUnload)) keys.Add(pair.Key);
			foreach (string key in keys) s_Cache.Remove(key);
		}

		/// <summary>
		/// Does nothing and reports completion at once; Unity unloads assets that are no longer
		/// referenced and finishes on a later frame.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}

		static Object LoadFile(string path, Type type)
		{
			foreach (string folder in PlayerHost.ResourceFolders)
			{
				string basePath = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
				string dir = Path.GetDirectoryName(basePath);
				if (!Directory.Exists(dir)) continue;
				string fileName = Path.GetFileName(basePath);
				string assetName = Path.GetFileName(path);
				if (type == typeof(Object) || type == typeof(TextAsset))
				{
					foreach (string ext in s_TextExtensions)
					{
						if (!File.Exists(basePath + ext)) continue;
						if (ext == ".json" && type == typeof(Object))
						{
							JObject json = JObject.Parse(File.ReadAllText(basePath + ext));
							Type declared = json["$type"] == null ? null : FindType((string)json["$type"]);
							if (declared != null)
							{
								json.Remove("$type");
								return FromJson(json, declared, assetName);
							}
						}
						return new TextAsset(assetName, File.ReadAllBytes(basePath + ext));
					}
				}
				// ScriptableObjects are read here from a .json file holding their fields, not from
				// a Unity .asset file.
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					if (File.Exists(basePath + ".json"))
					{
						JObject json = JObject.Parse(File.ReadAllText(basePath + ".json"));
						json.Remove("$type");
						return FromJson(json, type, assetName);
					}
					continue;
				}
				// GameObjects and components come only from prefabs the host registered in
				// s_Prefabs, so prefab files under the Resources folders give null here, unlike in
				// Unity.
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset)) continue;
				foreach (string file in Directory.GetFiles(dir, fileName + ".*"))
				{
					string ext = Path.GetExtension(file).ToLowerInvariant();
					if (Path.GetFileNameWithoutExtension(file) != fileName || ext == ".meta") continue;
					Type placeholder = type;
					if (type == typeof(Object))
					{
						if (Array.IndexOf(s_TextureExtensions, ext) >= 0) placeholder = EngineType("UnityEngine.Texture2D");
						else if (Array.IndexOf(s_AudioExtensions, ext) >= 0) placeholder = EngineType("UnityEngine.AudioClip");
						else continue;
					}
					return Placeholder(placeholder, assetName);
				}
			}
			return null;
		}

		static Type EngineType(string fullName) { return typeof(Object).Assembly.GetType(fullName); }

		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(name, false);
				if (type != null) return type;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type type in types)
					if (type != null && type.Name == name && typeof(ScriptableObject).IsAssignableFrom(type)) return type;
			}
			Debug.LogError("Resources: no ScriptableObject class named " + name);
			return null;
		}

		// A blank asset of that type (Sprite, Texture2D, AudioClip, ...) named after the file.
		static Object Placeholder(Type type, string name)
		{
			if (type == null || type.IsAbstract) return null;
			Object asset;
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				asset = (Object)Activator.CreateInstance(type, true);
			else
				asset = (Object)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { 1, 1 }, null);
			asset.name = name;
			return asset;
		}

		static ScriptableObject FromJson(JObject json, Type type, string name)
		{
			ScriptableObject asset = ScriptableObject.CreateInstance(type);
			JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
			{
				ContractResolver = new SerializedFieldsResolver(),
				Converters = { new AssetPathConverter() },
				ObjectCreationHandling = ObjectCreationHandling.Replace,
			});
			using (JsonReader reader = json.CreateReader()) serializer.Populate(reader, asset);
			asset.name = name;
			return asset;
		}

		// Unity's serialized fields: public ones and [SerializeField] ones, not [NonSerialized]; no properties.
		sealed class SerializedFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Engine.IsSerializedField(field)) members.Add(field);
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = true;
				property.Writable = true;
				return property;
			}
		}

		// A reference to another asset is written in the JSON as its Resources path.
		sealed class AssetPathConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return reader.TokenType == JsonToken.String ? Load((string)reader.Value, objectType) : null;
			}

			public override bool CanWrite { get { return false; } }

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
		}
	}
}
