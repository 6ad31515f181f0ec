// Stand-in for the Unity engine: textures, renderers, the animator, UI parts and scene loading, as the scripts and the host use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the size from a PNG's header; other bytes leave the texture as it was.</summary>
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data.Length < 24 || !signature.SequenceEqual(data.Take(8)))
				return false;
			// Only the size fields of PNG data are read here, without any pixels, whereas Unity's
			// LoadImage decodes the pixels of PNG and JPG data.
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public void SetTexture(string name, Texture2D value) { textures[name] = value; }
		public Texture2D GetTexture(string name) { return textures.GetValueOrDefault(name); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Animator : Component
	{
		public string state;
		public float normalizedTime;
		public int layer;
		public float speed = 1;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			this.layer = layer;
			this.normalizedTime = normalizedTime;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static bool quitRequested;
		/// <summary>
		/// This only sets a flag that Host.Main checks, whereas Unity's Application.Quit shuts the
		/// player down.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static string activeScene = "";
		internal static readonly List<(AsyncOperation operation, string scene)> loads = new List<(AsyncOperation, string)>();

		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			loads.Add((operation, name));
			return operation;
		}

		/// <summary>Each frame a load grows by 0.1 up to 0.9; the frame after, its scene activates.</summary>
		internal static void Step()
		{
			foreach ((AsyncOperation operation, string scene) load in loads.ToArray())
			{
				if (load.operation.progress < 0.9f)
					load.operation.progress = System.Math.Min(0.9f, load.operation.progress + 0.1f);
				else
				{
					load.operation.progress = 1;
					load.operation.isDone = true;
					activeScene = load.scene;
					loads.Remove(load);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount;
	}

	public class Button : Component
	{
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Text : Component
	{
	}
}
