/*
 * Drives a fresh Host through its text commands and checks the state it leaves behind: the menu
 * bar and effects, pinch and double-tap zoom, the animator, scene loading, quitting and the skin
 * chooser. xUnit creates a new instance for each test, so the field initializer gives every test
 * its own Build, which empties the shared static engine state. Drawing writes small PNG-header
 * files into a device folder before a skin command reads them, and Dispose removes drawings 1 to 3
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
	readonly Host host = Host.Build();
	readonly string folder = "/sdcard/DCIM/RegionCapture";

	void Run(params string[] lines)
	{
		foreach (string line in lines)
			Assert.DoesNotContain("unknown", host.Run(line));
	}

	Vector3 Scale()
	{
		return host.model.transform.localScale;
	}

	[Fact]
	public void OpenMenuTogglesTheBar()
	{
		Run("Menu.OpenMenu");
		Assert.True(host.menu.LowBar.activeSelf && host.menu.openbar);
		Run("Menu.OpenMenu");
		Assert.False(host.menu.LowBar.activeSelf || host.menu.openbar);
	}

	[Fact]
	public void AnEffectReplacesTheLastOneAndClosesTheBar()
	{
		host.model.transform.position = new Vector3(1, 2, 3);
		Run("Menu.OpenMenu", "Menu.CreateHeart", "Menu.CreateSnow");
		// The snow press removes the heart clone at once, because Destroy without a delay takes it
		// out of the list immediately.
		Assert.Equal(new[] { "snow(Clone)" }, Host.Clones());
		// New objects are appended to World.objects, so the last one is the newest clone, placed
		// at the model's position.
		Assert.Equal("(1, 2, 3)", World.objects.Last().transform.position.ToString());
		Assert.False(host.menu.LowBar.activeSelf || host.menu.openbar);
		Run("Menu.OpenMenu");
		Assert.True(host.menu.LowBar.activeSelf);
	}

	[Fact]
	public void WithoutTheModelNoEffectSpawnsButTheOldGoes()
	{
		Run("Menu.CreateLeaf", "Menu.OpenMenu");
		host.model.SetActive(false);
		Run("Menu.CreateStar");
		Assert.Empty(Host.Clones());
		Assert.False(host.menu.LowBar.activeSelf || host.menu.openbar);
	}

	[Fact]
	public void AnEffectRemovesItselfAfterFiveSeconds()
	{
		// If the press gives the clone five seconds, then the press frame plus 98 waited frames
		// reach 4.95 s, still short; four more frames reach 5.15 s and remove it.
		Run("Menu.CreateStar", "wait 4.9");
		Assert.Single(Host.Clones());
		Run("wait 0.2");
		Assert.Empty(Host.Clones());
	}

	[Fact]
	public void PinchScalesWithinBounds()
	{
		Run("pinch 210 200");
		// Shrinking the gap from 210 to 200 ends at 0.5, and widening it from 200 to 210 ends at
		// 3: these are the bounds the test name refers to.
		Assert.Equal("(0.5, 0.5, 0.5)", Scale().ToString());
		Run("pinch 200 210");
		Assert.Equal("(3, 3, 3)", Scale().ToString());
	}

	[Fact]
	public void OnlyAQuickDoubleTapResets()
	{
		// Zeroing the rotation lets the reset be seen restoring (0, 180, 0).
		host.model.transform.localRotation = Quaternion.identity;
		// Taps 7 frames apart leave the pinched scale; the taps below, 2 frames apart, reset it.
		Run("pinch 210 200", "tap", "wait 0.35", "tap");
		Assert.Equal(0.5f, Scale().x);
		Run("tap", "wait 0.1", "tap");
		Assert.Equal("(1, 1, 1)", Scale().ToString());
		Assert.Equal("(0, 180, 0)", host.model.transform.localRotation.eulerAngles.ToString());
	}

	[Fact]
	public void EveryDoubleTapInARowResets()
	{
		for (int round = 0; round < 5; round++)
		{
			Run("pinch 210 200", "tap", "wait 0.1", "tap");
			Assert.Equal(1f, Scale().x);
		}
	}

	[Fact]
	public void PlayStopPlay()
	{
		Animator animator = host.model.GetComponent<Animator>();
		foreach (float speed in new[] { 1f, 0f, 1f })
		{
			// Setting the time to 0.5 before each press lets the last check show that playing
			// restarts at 0.
			animator.normalizedTime = 0.5f;
			Run(speed == 1 ? "Playanimation.PlayAnimation" : "Playanimation.StopAnimation");
			Assert.Equal(speed, animator.speed);
		}
		Assert.Equal(("Move", -1, 0f), (animator.state, animator.layer, animator.normalizedTime));
	}

	[Fact]
	public void ACategoryLoadsWithTheBarFilling()
	{
		Assert.False(host.select.loadT.activeSelf);
		Run("Select.Food");
		float fill = -1;
		// Each wait 0.05 is one frame, and every pass must see a larger fill, still below 1, until
		// the frame in which the scene switches.
		while (SceneManager.activeScene == "select")
		{
			Assert.True(host.select.loadT.activeSelf);
			Assert.True(host.select.progressBar.fillAmount > fill);
			fill = host.select.progressBar.fillAmount;
			Assert.True(fill < 1);
			Run("wait 0.05");
		}
		Assert.Equal("Food", SceneManager.activeScene);
	}

	[Fact]
	public void BackLoadsTheSelectScreen()
	{
		Run("Select.Life", "wait 1", "SceneLoader.Back");
		Assert.True(host.loader.loadT.activeSelf);
		Run("wait 1");
		Assert.Equal("select", SceneManager.activeScene);
	}

	[Fact]
	public void CancelEndsTheApp()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Main reads this input and writes to the swapped writer; Cancel must end the loop before
		// the second line is read.
		Console.SetIn(new StringReader("Select.Cancel\nMenu.OpenMenu\n"));
		Console.SetOut(output);
		Host.Main();
		Console.SetOut(console);
		Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("scene"));
		Assert.EndsWith("the app has quit", output.ToString().Trim());
	}

	// Writes drawing N of this test's own SaveImageName: a PNG header with its size.
	void Drawing(int number, int width, int height)
	{
		host.skin.SaveImageName = "JobTests";
		Directory.CreateDirectory(folder);
		// Width and height go big-endian into bytes 16 to 19 and 20 to 23, with only their two low
		// bytes filled, so sizes up to 65535 fit; for example, 600 becomes 2 and 88.
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height };
		File.WriteAllBytes(folder + "/JobTests" + number + ".png", png);
	}

	public void Dispose()
	{
		if (!Directory.Exists(folder))
			return;
		for (int number = 1; number <= 3; number++)
			File.Delete(folder + "/JobTests" + number + ".png");
	}

	[Fact]
	public void TheChooserShowsTheSavedDrawings()
	{
		Drawing(1, 600, 512);
		Drawing(2, 700, 640);
		Run("Skin.SkinButtonPress");
		Assert.Null(host.skin.Skin1Button.image.sprite);
		// The first press with no prefs shows no sprites; with SaveTimes at 2, the first two
		// buttons get drawings 1 and 2, and the third stays empty.
		Run("Skin.CanButtonPress", "pref SaveTimes 2", "Skin.SkinButtonPress");
		Assert.Equal(600, host.skin.Skin1Button.image.sprite.texture.width);
		Assert.Equal(700, host.skin.Skin2Button.image.sprite.texture.width);
		Assert.Equal(511, host.skin.Skin2Button.image.sprite.rect.width);
		Assert.Null(host.skin.Skin3Button.image.sprite);
		Assert.True(host.skin.SkinSet.activeSelf);
		Assert.False(host.skin.SkinButton.activeSelf || host.skin.SaveButton.activeSelf);
	}

	[Fact]
	public void ASkinGoesOnTheModel()
	{
		Drawing(2, 700, 640);
		Run("Skin.SkinButtonPress", "Skin.Skin2ButtonPress");
		Assert.True(host.skin.loadT.activeSelf);
		Assert.False(host.skin.originPanel.activeSelf || host.skin.Draw.activeSelf || host.skin.SkinSet.activeSelf);
		Assert.True(host.skin.SkinButton.activeSelf && host.skin.SaveButton.activeSelf);
		foreach (GameObject target in new[] { host.skin.loadT1, host.skin.loadT2, host.skin.loadT3 })
			Assert.Equal((700, 640), (Host.Texture(target).width, Host.Texture(target).height));
		Run("Skin.Skin3ButtonPress");
		Assert.Equal(640, Host.Texture(host.skin.loadT3).height);
	}

	[Fact]
	public void OriginAndDrawShowTheirPanelAlone()
	{
		Run("Skin.SkinButtonPress", "Skin.Skin1ButtonPress", "Skin.DrawButtonPress");
		Assert.True(host.skin.Draw.activeSelf);
		Assert.False(host.skin.loadT.activeSelf || host.skin.originPanel.activeSelf || host.skin.SkinSet.activeSelf);
		Run("Skin.OriginButtonPress");
		Assert.True(host.skin.originPanel.activeSelf);
		Assert.False(host.skin.loadT.activeSelf || host.skin.Draw.activeSelf);
	}
}
