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

	static T Place<T>(string name, params object[] fields) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2) { Host.Set(c, (string)fields[i], fields[i + 1]); }
		go.SetActive(true);
		return c;
	}

	static Text Child(Component parent, string name)
	{
		Text text = new GameObject(name).AddComponent<Text>();
		text.transform.SetParent(parent.transform);
		return text;
	}

	[Fact]
	public void Tap2CanvasShowsDifficultyStartPromptEasedScoreEvaluationAndOkCount()
	{
		new GameObject("tap2player").AddComponent<tap2Player>();
		tap2sys sys = new GameObject("tap2sys").AddComponent<tap2sys>();
		tap2CanvasControl canvas = Place<tap2CanvasControl>("canvas");
		Text[] texts = new[] { "testText", "score", "evaluation", "okNum" }.Select(n => Child(canvas, n)).ToArray();
		sys.m_difficulty = 3;
		sys.m_OKcubeNum = 4;
		Host.LoadScene();
		Host.Frame();
		Assert.Equal(new[] { "difficulty 3", "Tap To Start!", "", "4" }, texts.Select(t => t.text));

		sys.m_isStartGame = true;
		sys.m_score = 100;
		sys.m_lastEvaluation = (int)Evaluation.GREAT;
		Host.Run(3 / 60f);
		Assert.Equal("27", texts[1].text);
		sys.m_score = 30;
		Host.Frame();
		Assert.Equal("30", texts[1].text);
		Assert.Equal("GREAT", texts[2].text);
		Assert.Equal(tap2Cube.GetEvaluationColor(2), texts[2].color);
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
		chara.Start();
		Assert.Equal(new[] { "OnAttack3Before@0.4", "OnAttack3@0.477", "OnAttack3End@0.99" }, atk3.events.Select(e => e.functionName + "@" + e.time.ToString("0.###")));

		chara.AddHP(-150);
		Assert.Equal(0, chara.GetHP());
		chara.AddHP(500);
		Assert.Equal(100, chara.GetHP());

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
		Assert.Equal(new Vector3(2, 1, 0), made[0].transform.position);
		Host.Run(1.05f);
		Assert.Empty(Host.Active<NumberEffectControl>());
		manager.RequestNumberEffect("3", new Vector3(4, 5, 0));
		Assert.Same(made[0], Assert.Single(Host.Active<NumberEffectControl>()));
		Assert.Equal("3", made[0].GetComponent<Text>().text);
	}

	[Fact]
	public void TheScreenMaskDrawsOnlyBetweenStartAndEnd()
	{
		Host.SetScreen(600, 900);
		ScreenMaskManager mask = Place<ScreenMaskManager>("mask");
		Host.LoadScene();
		Host.Frame();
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
		drop.OnPointerEnter(new PointerEventData());
		Assert.Equal(Color.white, icon.color);
		drop.OnPointerEnter(new PointerEventData { dragging = true });
		Assert.Equal(red, icon.color);
		Image dragged = new GameObject("dragged").AddComponent<Image>();
		dragged.sprite = new Sprite();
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
		Host.Set(go.AddComponent<SortingLayer>(), "layerName", "Front");
		Host.Set(go.GetComponent<SortingLayer>(), "orderInLayer", 3);
		Host.LoadScene();
		go.SetActive(true);
		Assert.All(new[] { first, second }, r => Assert.Equal("Front3", r.sortingLayerName + r.sortingOrder));
	}

	[Fact]
	public void RemainingCharaShowsItsCount()
	{
		RemainingChara remaining = Place<RemainingChara>("remaining");
		remaining.gameObject.AddComponent<Text>();
		Host.LoadScene();
		Host.Frame();
		Assert.Equal("Remaining: 10", remaining.GetComponent<Text>().text);
		remaining.SetCharaRemaining(3);
		remaining.AddCharaRemaining(2);
		Host.Frame();
		Assert.Equal("Remaining: 5", remaining.GetComponent<Text>().text);
	}

	[Fact]
	public void ParticlesAndWaterFlowsAreRemovedAfterTheirLifetimes()
	{
		ParticleAutoDeleter particle = Place<ParticleAutoDeleter>("particle");
		particle.lifetimeMax = 1f;
		WaterFlow flow = Place<WaterFlow>("flow", "lifetimeMax", 1f);
		Host.LoadScene();
		Host.Run(0.95f);
		Assert.True(particle && flow);
		Host.Run(0.1f);
		Assert.False(particle);
		Assert.True(flow);
		Host.Run(0.2f);
		Assert.False(flow);
	}

	[Fact]
	public void OneShotSoundPlaysEachClipOnItsOwnSourceUntilItsLength()
	{
		OneShotSound sound = Place<OneShotSound>("sound", "audioClips", new System.Collections.Generic.List<AudioClip> {
			new AudioClip { name = "short", length = 0.5f }, new AudioClip { name = "long", length = 2f } });
		Host.LoadScene();
		sound.PlaySe(0);
		sound.PlaySe(1);
		AudioSource[] sources = sound.GetComponents<AudioSource>();
		Assert.Equal(new[] { "short", "long" }, sources.Select(s => s.clip.name));
		Assert.All(sources, s => Assert.True(s.isPlaying && s.spatialBlend == 1f && !s.loop));
		Host.Run(0.6f);
		Assert.Equal("long", Assert.Single(sound.GetComponents<AudioSource>()).clip.name);
		Host.Run(1.5f);
		Assert.Empty(sound.GetComponents<AudioSource>());
	}

	[Fact]
	public void DamageTextChangesOnlyItsAlpha()
	{
		DamageText damage = Place<DamageText>("damage");
		damage.GetComponent<Text>().color = new Color(0.2f, 0.4f, 0.6f);
		damage.SetAlpha(0.25f);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.25f), damage.GetComponent<Text>().color);
	}

	[Fact]
	public void DamageTextManagerShowsACopyThatRisesFadesAndIsRemoved()
	{
		Canvas canvas = new GameObject("canvas").AddComponent<Canvas>();
		GameObject text = Place<DamageText>("text").gameObject;
		GameObject textX2 = Place<DamageText>("textX2").gameObject;
		DamageTextManager manager = Place<DamageTextManager>("manager", "parentCanvas", canvas, "baseTextObject", text, "baseTextX2Object", textX2);
		Host.LoadScene();
		Host.Frame();
		Assert.False(text.activeSelf || textX2.activeSelf);
		manager.ShowMoneyX2(new Vector3(100, 200, 0), 1234, false);
		Text copy = canvas.GetComponentInChildren<Text>();
		Assert.Equal("12.34", copy.text);
		Assert.Equal("textX2(Clone)", copy.name);
		Host.Run(0.25f);
		Assert.InRange(copy.transform.position.y, 200.1f, 209.9f);
		Assert.Equal(1f, copy.color.a);
		Host.Run(0.3f);
		Assert.InRange(copy.color.a, 0.01f, 0.99f);
		Host.Run(0.2f);
		Assert.False(copy);
	}
}
