/*
 * Checks shared UI pieces that do not belong to any one screen: theme colours on loaded scenes,
 * the Helper background scaling, font choice and text utilities, toggle buttons, the game
 * selection grid, fading panels with canvas scaling, and effects that end themselves. Each test
 * sets static state such as UIColors or Screen.width before it loads a scene or adds components.
 * It then runs frames through PlayerLoop so that start-up and update code runs. Load, Frames and
 * Restart come from the GameTest base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
	/// <summary>Takes the message that a game selection item sends.</summary>
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Records each game type in arrival order, so an ignored click leaves no entry.
		/// </summary>
		public List<EGAME_TYPE> clicked = new List<EGAME_TYPE>();

		public void OnGameSelected(PrefGameSelectionItem item)
		{
			clicked.Add(item.GetGameType());
		}
	}

	[Fact]
	public void ThemeColoursReachTheButtonsAndLabelsThatHaveOne()
	{
		// Each role gets its own channel values, so each assertion shows which colour reached
		// which element.
		UIColors.button_color = new Color32(1, 2, 3, 255);
		UIColors.flat_button_color = new Color32(4, 5, 6, 255);
		UIColors.label_color = new Color32(7, 8, 9, 255);
		UIColors.exit_button_color = new Color32(0, 0, 0, 0);

		SceneSetMain main = Load<SceneSetMain>("SettingsMain1");

		Assert.Equal((Color)UIColors.button_color, main.m_butStart.GetComponent<Image>().color);
		Assert.Equal((Color)UIColors.flat_button_color, main.m_butSetPlus.GetComponent<Image>().color);
		Assert.Equal((Color)UIColors.label_color, main.m_labDifficulty.GetComponent<Image>().color);
		// The exit button colour in UIColors is fully transparent, yet the exit button is expected
		// white, so that button does not take its colour from UIColors.
		Assert.Equal(new Color(1, 1, 1, 1), Load<SceneMathGame>("MathGame").m_butExit.GetComponent<Image>().color);
	}

	[Fact]
	public void HelperScalesTheBackgroundAndPicksTheFontOfTheLanguage()
	{
		Screen.width = 800;
		RawImage image = new GameObject("bg").AddComponent<RawImage>();
		Helper.LoadBackgroundImage("bg_sea", image);
		Screen.width = 1024;
		// The expected 1.28 is 1024 / 800, with 800 the width in force during the load; the width
		// is already 1024 when the scale is read.
		Assert.Equal(1.28f, image.rectTransform.localScale.x, 3);
		Assert.NotNull(image.texture);
		// A name with no matching texture clears the image rather than keeping the previous
		// texture.
		Helper.LoadBackgroundImage("missing", image);
		Assert.Null(image.texture);

		UIFonts.FontAlternative = new Font();
		UIFonts.FontSizeAlternative = 33;
		AndroidStringsReader.InitLocalization("ru");
		// InitFont must follow InitLocalization: for ru it picks the alternative font and its
		// size, which SetText then applies.
		Helper.InitFont();
		Text text = new GameObject("label").AddComponent<Text>();
		Helper.SetText(text, "x");
		Assert.Equal((UIFonts.FontAlternative, 33), (text.font, text.fontSize));
		AndroidStringsReader.InitLocalization("en");
		Helper.InitFont();
		Helper.SetText(text, "y", true, true);
		// After the switch to en the default font is used, while the expected size is still the 33
		// set by the earlier call.
		Assert.Equal((UIFonts.FontDefault, 33), (text.font, text.fontSize));

		Assert.Equal("Full", Helper.UppercaseFirstChar("full"));
		// Null gives an empty string rather than an exception.
		Assert.Equal("", Helper.UppercaseFirstChar(null));
		List<int> list = Enumerable.Range(1, 20).ToList();
		// Shuffle works in place; sorting the result back into 1..20 shows it only reorders and
		// neither drops nor duplicates any element.
		list.Shuffle();
		Assert.Equal(Enumerable.Range(1, 20), list.OrderBy(i => i));
	}

	[Fact]
	public void ToggleButtonsSwitchUnlessDisabled()
	{
		UIColors.grid_button_color = new Color32(9, 9, 9, 255);
		GameObject go = new GameObject("toggle");
		go.AddComponent<Image>();
		PrefToggleButton button = go.AddComponent<PrefToggleButton>();
		button.m_spriteOn = new Sprite();
		// One frame lets the button run its start-up before it is clicked.
		PlayerLoop.Frame(0.02f);

		button.OnClick();
		Assert.Equal(EToggleState.EToggle_Selected, button.GetState());
		Assert.Same(button.m_spriteOn, go.GetComponent<Image>().sprite);
		// A second click returns the button to the unselected look, which uses the grid button
		// colour.
		button.OnClick();
		Assert.Equal((Color)UIColors.grid_button_color, go.GetComponent<Image>().color);
		button.SetState(EToggleState.EToggle_Disabled);
		// Once the button is disabled, neither OnClick nor Toggle changes its state.
		button.OnClick();
		button.Toggle();
		Assert.Equal(EToggleState.EToggle_Disabled, button.GetState());
	}

	[Fact]
	public void GameSelectionGridAddsItemsInRowsAndItemsReportTheirClick()
	{
		GameObject prefab = PlayerLoop.MakeAsset(new GameObject("item"));
		prefab.AddComponent<Image>();
		prefab.AddComponent<PrefGameSelectionItem>();
		GameObject goGrid = new GameObject("grid");
		// The grid stays inactive while its components are wired, and becomes active only after
		// m_PrefabItem is set, so its start-up code already sees the prefab.
		goGrid.SetActive(false);
		goGrid.AddComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
		PrefGameSelectionGrid grid = goGrid.AddComponent<PrefGameSelectionGrid>();
		grid.m_PrefabItem = prefab;
		Receiver receiver = goGrid.AddComponent<Receiver>();
		goGrid.SetActive(true);

		for (int i = 0; i < 6; i++)
		{
			// The types are i * 10 % 50, that is 0, 10, 20, 30, 40, and 0 again for the sixth
			// item.
			grid.AddItem().GetComponent<PrefGameSelectionItem>().SetGameType((EGAME_TYPE)(i * 10 % 50));
		}
		// With 3 columns and 2 rows, the size expected below is 330 by 220, that is 3 and 2 times
		// 110, the default 100-pixel cell plus the 10-pixel spacing.
		grid.UpdateGridSizeAndPos(3, 2);
		// In a 3-column grid, position (1, 1) is index 1 * 3 + 1 = 4, whose type is 40, the value
		// the receiver is expected to record.
		PrefGameSelectionItem item = grid.GetItem(3, 1, 1);
		item.SetMessageFunction("OnGameSelected", goGrid);
		item.OnClick();
		item.SetClickEnabled(false);
		// Click handling is disabled now, so this OnClick sends nothing and only one entry is
		// recorded.
		item.OnClick();

		Assert.Equal(6, goGrid.transform.childCount);
		Assert.Equal(new Vector2(330, 220), goGrid.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(new[] { EGAME_TYPE.GAME_READ_FIND }, receiver.clicked);
		GameObject first = grid.GetItemObject(0);
		Object.Destroy(goGrid);
		PlayerLoop.Frame(0.02f);
		// Destroy takes effect at the end of the frame and takes the children along; Unity's
		// overloaded == then reports the child as null.
		Assert.True(first == null);
	}

	[Fact]
	public void PanelsFadeAndTheCanvasPicksItsFitAndPassesRaycasts()
	{
		GameObject go = new GameObject("canvas");
		CanvasGroup group = go.AddComponent<CanvasGroup>();
		Panel panel = go.AddComponent<Panel>();
		// The scaler starts out matching height (1), and ScaleCanvas, started at width 800, is
		// expected to switch it to width (0).
		go.AddComponent<CanvasScaler>().matchWidthOrHeight = 1;
		go.AddComponent<ScaleCanvas>();
		Screen.width = 800;
		PlayerLoop.Frame(0.02f);
		Screen.width = 1024;

		// Hiding zeroes alpha and turns interaction off at once, with no frames run in between.
		panel.ShowPanel(false);

		Assert.Equal((0f, false, false), (group.alpha, group.interactable, panel.IsVisible()));
		Assert.Equal(0f, go.GetComponent<CanvasScaler>().matchWidthOrHeight);
		// The element rejects a raycast at any point, so pointer input passes to whatever lies
		// beneath it.
		Assert.False(go.AddComponent<DisableInputUIElement>().IsRaycastLocationValid(new Vector2(1, 1), null));
	}

	[Fact]
	public void EffectsRotateMovePlayAndEndThemselves()
	{
		Load<Demo2>("Demo2");
		// Children are read by index, so the order in the Demo2 scene matters: the firework first,
		// the sparks second.
		GameObject firework = Scenes.root.transform.GetChild(0).gameObject;
		GameObject sparks = Scenes.root.transform.GetChild(1).gameObject;

		// After one simulated second the firework has turned to about 40 degrees and moved to
		// about 30 on z; the one-unit ranges allow for frame stepping.
		Frames(1f);

		Assert.Equal("Hello scene 2", GUI.labelsDrawn.Last());
		Assert.InRange(firework.transform.localEulerAngles.y, 40f, 41f);
		Assert.InRange(firework.transform.localPosition.z, 30f, 31f);
		Assert.True(firework.GetComponent<ParticleSystem>().isPlaying);
		firework.GetComponent<ParticleSystem>().Stop();
		Frames(0.6f);
		// Once its particle system is stopped, the firework deactivates its own object within 0.6
		// s.
		Assert.False(firework.activeSelf);
		Object.Destroy(sparks.transform.GetChild(0).gameObject);
		Frames(0.1f);
		// When its child is gone, the sparks object destroys itself within the next frames.
		Assert.True(sparks == null);
	}
}
