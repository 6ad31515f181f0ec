// The start: it does the Unity engine's part for the scripts in src/. It builds the scene as the editor's scene
// holds it, turns each typed line into a button press, tap, pinch or wait, runs the frames and prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
	public GameObject model;
	public Menu menu;
	public Select select;
	public SceneLoader loader;
	public Skin skin;

	/// <summary>
	/// Reads commands from standard input until the input ends or a handler asks to quit, printing
	/// Run's result for each command; the quit notice is printed only in the second case.
	/// </summary>
	public static void Main()
	{
		Host host = Build();
		string line;
		// The quit flag is checked before each read, so no line is read after a command that
		// quits: CancelEndsTheApp feeds two lines and gets only one result.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Console.WriteLine(host.Run(line));
		if (Application.quitRequested)
			Console.WriteLine("the app has quit");
	}

	public static Host Build()
	{
		// Invariant culture makes float parsing in Run and the 0.## formats in Show use a dot,
		// whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		World.Clear();
		SceneManager.activeScene = "select";
		Host host = new Host();
		host.model = new GameObject("Model") { tag = "Emi" };
		// The model starts at scale 1, turned 180 degrees about Y, which are the same values
		// handed to Zoom below.
		host.model.transform.localRotation = new Quaternion { eulerAngles = new Vector3(0, 180, 0) };
		Zoom zoom = host.model.AddComponent<Zoom>();
		zoom.ModelSize = 1;
		zoom.ModelRotateY = 180;
		host.model.AddComponent<Playanimation>();
		host.model.AddComponent<Animator>();

		Menu menu = host.menu = Part<Menu>("Menu");
		menu.LowBar = Panel("LowBar", false);
		menu.MainModel = host.model;
		menu.heart = Prefab("heart");
		menu.snow = Prefab("snow");
		menu.star = Prefab("star");
		menu.leaf = Prefab("leaf");

		Select select = host.select = Part<Select>("Select");
		// Select and SceneLoader each get their own loadT panel, bar and label, so Show reports
		// the two loading screens separately.
		select.loadT = Panel("loadT", false);
		select.progressBar = Part<Image>("progressBar");
		select.loadingLabel = Part<Text>("loadingLabel");
		SceneLoader loader = host.loader = Part<SceneLoader>("SceneLoader");
		loader.loadT = Panel("loadT", false);
		loader.progressBar = Part<Image>("progressBar");
		loader.loadingLabel = Part<Text>("loadingLabel");

		Skin skin = host.skin = Part<Skin>("Skin");
		skin.SkinButton = Panel("SkinButton", true);
		skin.SaveButton = Panel("SaveButton", true);
		skin.SkinSet = Panel("SkinSet", false);
		skin.Skin1Button = Part<Button>("Skin1Button");
		skin.Skin2Button = Part<Button>("Skin2Button");
		skin.Skin3Button = Part<Button>("Skin3Button");
		// Button.image looks up an Image on the button's own object, so each skin button needs one
		// before Show or a handler reads its sprite.
		foreach (Button button in new[] { skin.Skin1Button, skin.Skin2Button, skin.Skin3Button })
			button.gameObject.AddComponent<Image>();
		skin.originPanel = Panel("originPanel", true);
		skin.loadT = Panel("loadT", false);
		skin.loadT1 = Part<Renderer>("loadT1").gameObject;
		skin.loadT2 = Part<Renderer>("loadT2").gameObject;
		skin.loadT3 = Part<Renderer>("loadT3").gameObject;
		skin.Draw = Panel("Draw", false);
		skin.SaveImageName = "Draw";
		return host;
	}

	static T Part<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Panel(string name, bool active)
	{
		GameObject panel = new GameObject(name);
		panel.SetActive(active);
		return panel;
	}

	// A prefab is kept out of the scene: only its clones are in it.
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name) { tag = "Partical" };
		prefab.AddComponent<PS>();
		// Later clones re-enter the scene list through the GameObject constructor, with the
		// (Clone) suffix that Clones looks for.
		World.objects.Remove(prefab);
		return prefab;
	}

	/// <summary>Runs one command and returns what the scene shows after it.</summary>
	public string Run(string line)
	{
		// Example: "pinch 210 200" gives n = [210, 200]; any word after the first that is not a
		// number becomes NaN and makes numbers false.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = words.Skip(1).Select(w => float.TryParse(w, out float number) ? number : float.NaN).ToArray();
		bool numbers = !n.Any(float.IsNaN);
		if (words.Length == 1 && words[0] == "tap")
		{
			// Frame clears the mouse flag at its end, so a tap lasts one frame.
			Input.mouseButtonDown = true;
			World.Frame();
		}
		else if (words.Length == 3 && words[0] == "pinch" && numbers)
		{
			// The first touch stays at the origin; the second ends at x = n[1] after moving n[1] -
			// n[0], so it started at n[0]. With pinch 210 200 the gap between the fingers goes
			// from 210 to 200.
			Input.touches = new[] { new Touch(), new Touch { position = new Vector2(n[1], 0), deltaPosition = new Vector2(n[1] - n[0], 0) } };
			World.Frame();
		}
		else if (words.Length == 2 && words[0] == "wait" && numbers)
		{
			// The frame count is seconds / 0.05, rounded: wait 4.9 runs 98 frames, wait 0.35 runs
			// 7, and wait 0.02 runs none.
			for (int frame = 0; frame < Math.Round(n[0] / Time.deltaTime); frame++)
				World.Frame();
		}
		else if (words.Length == 3 && words[0] == "pref" && int.TryParse(words[2], out int value))
			PlayerPrefs.SetInt(words[1], value);
		else if (words.Length == 1 && Press(words[0]))
			World.Frame();
		else
			return "unknown: " + line;
		return Show();
	}

	// A button's OnClick: the public handler of the scene's component of that type.
	static bool Press(string handler)
	{
		string[] parts = handler.Split('.');
		// The part before the dot is matched against component class names on every scene object
		// in list order, active or not; the first match wins.
		Component target = World.objects.Select(o => o.transform.GetComponent(parts[0])).FirstOrDefault(c => c != null);
		// Only two dot-separated parts that name a public method without parameters count;
		// anything else falls through to unknown.
		MethodInfo method = parts.Length == 2 ? target?.GetType().GetMethod(parts[1], Type.EmptyTypes) : null;
		if (method == null)
			return false;
		try
		{
			method.Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			// An exception thrown inside the handler is logged with its own message, and the press
			// still counts, so Run still runs a frame and shows the scene.
			Debug.Log(e.InnerException.Message);
		}
		return true;
	}

	/// <summary>
	/// Builds one line of state: both loading panels with their fill (0.3, 0.9, 1), the bar, the
	/// effect clones, the model's transform, the animator state or idle, the active panels in a
	/// fixed order, and texture sizes or none.
	/// </summary>
	public string Show()
	{
		Animator animator = model.GetComponent<Animator>();
		GameObject[] panels = { skin.SkinSet, skin.SaveButton, skin.SkinButton, skin.originPanel, skin.loadT, skin.Draw };
		return $"scene {SceneManager.activeScene}"
			+ $" | select loading {OnOff(select.loadT)} {select.progressBar.fillAmount:0.##}"
			+ $" | back loading {OnOff(loader.loadT)} {loader.progressBar.fillAmount:0.##}"
			+ $" | bar {(menu.LowBar.activeSelf ? "open" : "closed")}"
			+ $" | effects [{string.Join(" ", Clones())}]"
			+ $" | model scale {model.transform.localScale} rotation {model.transform.localRotation.eulerAngles}"
			+ $" | animator {animator.state ?? "idle"} speed {animator.speed}"
			+ $" | shown [{string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name))}]"
			+ $" | skin {string.Join(" ", new[] { skin.loadT1, skin.loadT2, skin.loadT3 }.Select(t => Size(Texture(t))))}"
			+ $" | buttons {string.Join(" ", new[] { skin.Skin1Button, skin.Skin2Button, skin.Skin3Button }.Select(b => Size(b.image.sprite?.texture)))}";
	}

	// The effect clones in the scene.
	public static string[] Clones()
	{
		return World.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name).ToArray();
	}

	public static Texture2D Texture(GameObject target)
	{
		return target.GetComponent<Renderer>().material.GetTexture("_MainTex");
	}

	static string OnOff(GameObject panel)
	{
		return panel.activeSelf ? "on" : "off";
	}

	static string Size(Texture2D texture)
	{
		return texture == null ? "none" : texture.width + "x" + texture.height;
	}
}
