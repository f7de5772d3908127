using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test on the example's scene, on a new device with an empty save folder.
/// </summary>
public abstract class GameTest : System.IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "wf-test-" + System.Guid.NewGuid().ToString("N"));
	protected Scene scene;

	protected static WaterGameSystemData Sys { get { return WaterGameSystemData.Instance; } }
	protected static WaterGameData Save { get { return WaterGameSystemData.Instance.saveData; } }

	// Loads the scene and runs its first frame, then answers the sign-in prompt when signIn is set.
	protected void Boot(SystemLanguage language = SystemLanguage.English, bool? signIn = false)
	{
		scene = Scene.Load(dir, language);
		Host.Frame();
		if (signIn.HasValue) {
			Answer(signIn.Value);
		}
	}

	public virtual void Dispose()
	{
		Assert.Empty(Host.exceptions);
		if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
	}

	protected static AlertViewController Alert()
	{
		return Host.Active<AlertViewController>().SingleOrDefault();
	}

	protected static string AlertText(string label)
	{
		return Alert().transform.Cast<Transform>().First(t => t.name == label).GetComponentInChildren<Text>().text;
	}

	// Presses OK (true) or cancel (false) on the open alert.
	protected static void Answer(bool ok)
	{
		Assert.True(Host.Click(Alert().transform.Cast<Transform>().First(t => t.name == (ok ? "OKButton" : "CancelButton")).GetComponent<Button>()));
		Host.Frame();
	}

	protected static void Click(Button button)
	{
		Assert.True(Host.Click(button));
		Host.Frame();
	}

	protected static void Click(Toggle toggle)
	{
		Assert.True(Host.Click(toggle));
		Host.Frame();
	}

	protected static string Caption(Component c)
	{
		return c.GetComponentInChildren<Text>().text;
	}

	protected static GameObject[] Coins()
	{
		return WaterGameSystemData.FindObjectOfType<AppearChara>().transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
	}

	// Starts a stage from its title button and closes the first tutorial.
	protected void Play(int currency)
	{
		Click(new[] { scene.playYen, scene.playDollar, scene.playEuro }[currency]);
		Host.Run(0.6f);
		if (Alert() != null) { Answer(true); }
	}

	protected static void Enter(int fountain, GameObject coin)
	{
		Host.Trigger(WaterGameSystemData.FindObjectOfType<FountainManager>().transform.GetChild(fountain).gameObject, coin);
	}

	// Clears stage 1, closes tutorial 2, stops the coins and lets the time run out, with a coin
	// entering a fountain while its money still counts up on the HUD at time over.
	protected void TimeOver(uint money = 0)
	{
		foreach (GameObject coin in Coins()) { Enter(0, coin); }
		Host.Run(1.1f);
		if (Alert() != null) { Answer(true); }
		foreach (GameObject coin in Coins()) { coin.GetComponent<Rigidbody2D>().velocity = Vector2.zero; }
		Host.Run(scene.timer.time - 0.2f, 0.1f);
		Enter(0, Coins()[0]);
		if (money > 0) { scene.score.next_score = money; }
		Host.Run(1f, 0.1f);
	}

	protected static bool Logged(string line)
	{
		return Host.Log.Contains(line);
	}
}
