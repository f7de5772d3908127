/*
 * Tests game components one at a time on objects built by hand rather than loaded from the game's
 * scene. Each test resets Host to the temp folder, places components, calls Host.LoadScene, steps
 * frames or runs time, and checks texts, positions, colours or recorded GUI draws. Dispose fails
 * any test after which Host.exceptions holds anything, so an error thrown inside a frame or a
 * message is not lost even when the asserts pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Components that the game's scene does not use, each placed on objects as a scene would.
/// </summary>
public class ComponentTests : System.IDisposable
{
	public ComponentTests()
	{
		Host.Reset(System.IO.Path.GetTempPath());
	}

	public void Dispose()
	{
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// The object is off while fields are set, and SetActive(true) then passes it to
	/// Host.AwakeTree, so the values are in place by then; fields are read as name, value pairs,
	/// and an odd last item is ignored.
	/// </summary>
	static T Place<T>(string name, params object[] fields) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2) { Host.Set(c, (string)fields[i], fields[i + 1]); }
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Parents a new Text object under the given component's object through SetParent, which keeps
	/// the new object's world position.
	/// </summary>
	static Text Child(Component parent, string name)
	{
		Text text = new GameObject(name).AddComponent<Text>();
		text.transform.SetParent(parent.transform);
		return text;
	}

	[Fact]
	public void Tap2CanvasShowsDifficultyStartPromptEasedScoreEvaluationAndOkCount()
	{
		// The player and sys objects are made before the canvas is placed; sys holds the fields
		// that the canvas's texts show below.
		new GameObject("tap2player").AddComponent<tap2Player>();
		tap2sys sys = new GameObject("tap2sys").AddComponent<tap2sys>();
		tap2CanvasControl canvas = Place<tap2CanvasControl>("canvas");
		// The order of these names fixes the indexes used below: 0 difficulty, 1 score, 2
		// evaluation, 3 OK count.
		Text[] texts = new[] { "testText", "score", "evaluation", "okNum" }.Select(n => Child(canvas, n)).ToArray();
		sys.m_difficulty = 3;
		sys.m_OKcubeNum = 4;
		Host.LoadScene();
		Host.Frame();
		Assert.Equal(new[] { "difficulty 3", "Tap To Start!", "", "4" }, texts.Select(t => t.text));

		sys.m_isStartGame = true;
		sys.m_score = 100;
		sys.m_lastEvaluation = (int)Evaluation.GREAT;
		// After three frames of 1/60 s the shown score has only eased part of the way toward 100,
		// reaching 27.
		Host.Run(3 / 60f);
		Assert.Equal("27", texts[1].text);
		// With the target lowered to 30, the shown score lands on it within one frame.
		sys.m_score = 30;
		Host.Frame();
		Assert.Equal("30", texts[1].text);
		Assert.Equal("GREAT", texts[2].text);
		Assert.Equal(tap2Cube.GetEvaluationColor(2), texts[2].color);
		// The POORER evaluation is shown as the text POOR.
		sys.m_lastEvaluation = (int)Evaluation.POORER;
		Host.Frame();
		Assert.Equal("POOR", texts[2].text);
	}

	[Fact]
	public void MakeboxBuildsA5By5GridOfCopies()
	{
		Transform cube = Host.MakePrefab(new GameObject("Cube")).transform;
		Place<makebox>("box", "cube", cube);
		Host.LoadScene();
		Host.Frame();
		Vector3[] at = Host.Active<Transform>().Where(t => t.name == "Cube(Clone)").Select(t => t.position).ToArray();
		Assert.Equal(25, at.Length);
		Assert.Equal(25, at.Distinct().Count());
		// Twenty-five distinct whole-number points, each with x and y from 0 to 4 and z at 0, can
		// only be the full 5 by 5 grid.
		Assert.All(at, p => Assert.True(p.x >= 0 && p.x <= 4 && p.y >= 0 && p.y <= 4 && p.x % 1 == 0 && p.y % 1 == 0 && p.z == 0));
	}

	[Fact]
	public void PoiCharaKeepsHpInRangeAddsEachEventOnceAndSetsSpeedOnlyWhenInitialized()
	{
		AnimationClip atk3 = new AnimationClip { name = "atk3", length = 1f };
		Animator anim = new GameObject("chara").AddComponent<Animator>();
		anim.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { atk3, new AnimationClip { name = "die3", length = 2f } } };
		PoiCharaMonoBehaviour chara = anim.gameObject.AddComponent<PoiCharaMonoBehaviour>();
		Host.LoadScene();
		Host.Frame();
		// Start is called again here on top of the frame; the atk3 clip must still hold exactly
		// these three events, so none are added twice.
		chara.Start();
		Assert.Equal(new[] { "OnAttack3Before@0.4", "OnAttack3@0.477", "OnAttack3End@0.99" }, atk3.events.Select(e => e.functionName + "@" + e.time.ToString("0.###")));

		// HP is clamped: subtracting 150 bottoms out at 0, and adding 500 tops out at 100.
		chara.AddHP(-150);
		Assert.Equal(0, chara.GetHP());
		chara.AddHP(500);
		Assert.Equal(100, chara.GetHP());

		// While the Animator is disabled, SetSpeed leaves the Speed parameter at 0; once it is
		// enabled again, the same call sets it to 2.
		anim.enabled = false;
		chara.SetSpeed(2f);
		Assert.Equal(0f, anim.GetFloat("Speed"));
		anim.enabled = true;
		chara.SetSpeed(2f);
		Assert.Equal(2f, anim.GetFloat("Speed"));
	}

	[Fact]
	public void NumberEffectsAreReusedWhenIdleAndMadeWhenAllAreBusy()
	{
		GameObject prefab = Host.MakePrefab(new GameObject("Number"));
		prefab.AddComponent<Text>();
		NumberEffectManager manager = Place<NumberEffectManager>("numbers");
		manager.m_numberEffectPrefab = prefab.AddComponent<NumberEffectControl>();
		Host.LoadScene();
		manager.RequestNumberEffect("1", new Vector3(2, 5, 0));
		manager.RequestNumberEffect("2", new Vector3(3, 5, 0));
		NumberEffectControl[] made = Host.Active<NumberEffectControl>().ToArray();
		Assert.Equal(2, made.Length);
		// The first effect appears 4 units below the requested y of 5, at y 1.
		Assert.Equal(new Vector3(2, 1, 0), made[0].transform.position);
		// After 1.05 s both effects have gone inactive, so the pool has two idle effects.
		Host.Run(1.05f);
		Assert.Empty(Host.Active<NumberEffectControl>());
		manager.RequestNumberEffect("3", new Vector3(4, 5, 0));
		// The next request reuses the first idle effect, with its new text, instead of making a
		// third.
		Assert.Same(made[0], Assert.Single(Host.Active<NumberEffectControl>()));
		Assert.Equal("3", made[0].GetComponent<Text>().text);
	}

	[Fact]
	public void TheScreenMaskDrawsOnlyBetweenStartAndEnd()
	{
		// On a 600 by 900 screen the mask draws one band over the top third and another starting
		// two thirds down, leaving y 300 to 600 open.
		Host.SetScreen(600, 900);
		ScreenMaskManager mask = Place<ScreenMaskManager>("mask");
		Host.LoadScene();
		Host.Frame();
		// Nothing is drawn before StartMask, and nothing is drawn after EndMask.
		Assert.Empty(Host.GuiDraws);
		mask.StartMask();
		Host.Frame();
		Assert.Equal(new[] { new Rect(0, 0, 600, 300), new Rect(0, 600, 600, 900) }, Host.GuiDraws);
		mask.EndMask();
		Host.Frame();
		Assert.Empty(Host.GuiDraws);
	}

	[Fact]
	public void ADroppableHighlightsOnlyWhileDraggingAndTakesTheDroppedSprite()
	{
		Image icon = new GameObject("icon").AddComponent<Image>();
		Color red = new Color(1, 0, 0);
		Droppable drop = Place<Droppable>("slot", "iconImage", icon, "highLightedColor", red);
		Host.LoadScene();
		Host.Frame();
		// A pointer entering without a drag leaves the icon white; only a dragging pointer tints
		// it with the highlight colour.
		drop.OnPointerEnter(new PointerEventData());
		Assert.Equal(Color.white, icon.color);
		drop.OnPointerEnter(new PointerEventData { dragging = true });
		Assert.Equal(red, icon.color);
		Image dragged = new GameObject("dragged").AddComponent<Image>();
		dragged.sprite = new Sprite();
		// Dropping copies the dragged Image's sprite to the icon and puts its colour back to
		// white.
		drop.OnDrop(new PointerEventData { dragging = true, pointerDrag = dragged.gameObject });
		Assert.Same(dragged.sprite, icon.sprite);
		Assert.Equal(Color.white, icon.color);
	}

	[Fact]
	public void SortingLayerSetsEveryRendererOfItsObject()
	{
		GameObject go = new GameObject("sprite");
		go.SetActive(false);
		Renderer first = go.AddComponent<Renderer>();
		Renderer second = go.AddComponent<Renderer>();
		// Both fields are set while the object is off; the object is turned on only after
		// LoadScene.
		Host.Set(go.AddComponent<SortingLayer>(), "layerName", "Front");
		Host.Set(go.GetComponent<SortingLayer>(), "orderInLayer", 3);
		Host.LoadScene();
		go.SetActive(true);
		// Each renderer must show layer Front and order 3, joined here as Front3.
		Assert.All(new[] { first, second }, r => Assert.Equal("Front3", r.sortingLayerName + r.sortingOrder));
	}

	[Fact]
	public void RemainingCharaShowsItsCount()
	{
		RemainingChara remaining = Place<RemainingChara>("remaining");
		remaining.gameObject.AddComponent<Text>();
		Host.LoadScene();
		Host.Frame();
		// The count starts at 10; setting 3 and then adding 2 shows 5 on the next frame.
		Assert.Equal("Remaining: 10", remaining.GetComponent<Text>().text);
		remaining.SetCharaRemaining(3);
		remaining.AddCharaRemaining(2);
		Host.Frame();
		Assert.Equal("Remaining: 5", remaining.GetComponent<Text>().text);
	}
}
