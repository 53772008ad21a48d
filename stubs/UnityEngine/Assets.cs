// Stand-in for Unity's Resources, rendering (renderers, materials, textures, sprites), Animator, audio, Camera, TextMesh and GUI.
// Art is blank: a texture or sprite is just its name.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.Asset(go);
			if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		// The prefabs of the last scene that nobody registered are let go when the next one loads.
		internal static bool Holds(Object asset) { return assets.ContainsValue(asset); }

		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; textures = new Dictionary<string, Texture>(source.textures); }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool instanced;

		internal override void OnCopied() { instanced = false; }

		// The renderer's own copies, as Unity hands them out: changing one never changes the prefab.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					sharedMaterials = System.Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
					instanced = true;
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { sharedMaterials = (Material[])value.Clone(); instanced = true; }
		}

		public Material material
		{
			get { return sharedMaterials.Length == 0 ? null : materials[0]; }
			set { Material[] m = materials.Length == 0 ? new Material[1] : materials; m[0] = value; materials = m; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal override void OnCopied() { bools = new Dictionary<string, bool>(bools); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		// Clips have no length here: only a looping one is still heard after Play.
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = loop; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Active<Camera>()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// Kept for the host's `look`: the labels drawn in the last frame.
		public static void Label(Rect position, string text, GUIStyle style) { Engine.guiLabels.Add(text); }
	}
}
