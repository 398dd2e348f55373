/*
 * Tests that play whole rounds of the maths game through its own handlers: keypad input,
 * answering, the result panel, time limits and the final report. The helpers read the five
 * exercise slots, work out the right answer from them, type keys and answer every question in
 * turn. Settings put into AppSettings before Load choose the operations, tables, question count
 * and time limit. The last test drives MathExerciseGen directly with a fixed seed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MathGameTests : GameTest
{
	/// <summary>
	/// Returns the texts of the exercise slots. Slot 1 is the sign, slot 2 the second operand, slot
	/// 4 the result, and slot 0 or slot 4 is the empty one being asked.
	/// </summary>
	static string[] Elements(SceneMathGame game)
	{
		return game.m_arrExerciseElements.Select(e => e.GetComponentInChildren<Text>().text).ToArray();
	}

	/// <summary>The right answer of the question on screen, for the slot that is asked.</summary>
	static string RightAnswer(SceneMathGame game)
	{
		string[] e = Elements(game);
		// An empty slot 4 means the result is asked, so slot 0 is used with the sign as shown.
		// Otherwise the first operand is asked and is found from the result with the inverse sign.
		// Example: "? × 6 = 42" gives 42 ÷ 6 = 7.
		bool bAskResult = e[4].Length == 0;
		int a = int.Parse(bAskResult ? e[0] : e[4]);
		int b = int.Parse(e[2]);
		string sSign = e[1];
		if (!bAskResult)
		{
			sSign = sSign == "+" ? "-" : sSign == "-" ? "+" : sSign == "×" ? "÷" : "×";
		}
		// Division is integer division, which is exact here because the generated division
		// questions are whole multiples.
		return (sSign == "+" ? a + b : sSign == "-" ? a - b : sSign == "×" ? a * b : a / b).ToString();
	}

	static void Type(SceneMathGame game, string sKeys)
	{
		foreach (char c in sKeys)
		{
			game.HandleKeyboardClick(c.ToString());
		}
	}

	/// <summary>Answers every question, the first iRight ones rightly; returns the signs asked.</summary>
	static List<string> Play(SceneMathGame game, int iRight)
	{
		List<string> signs = new List<string>();
		// Runs until the finished panel appears, so the number of rounds is whatever the scene
		// asks. A wrong answer is always the right one plus 1.
		for (int i = 0; !game.m_goPanelFinished.activeSelf; i++)
		{
			signs.Add(Elements(game)[1]);
			string sAnswer = RightAnswer(game);
			Type(game, i < iRight ? sAnswer : (int.Parse(sAnswer) + 1).ToString());
			game.OnQuestionButton();
			// The correct-answer panel must show exactly when the typed answer was right, and
			// closing the result panel brings up the next question.
			Assert.Equal(i < iRight, game.m_goCorrectAnswer.activeSelf);
			game.OnPanelQuestionResult();
		}
		return signs;
	}

	[Fact]
	public void AWholeTestEndsInAReportWithStarsAndFireworks()
	{
		SceneMathGame game = Load<SceneMathGame>("MathGame");
		// A test has 10 questions by default. With no time limit the slider bar stays hidden.
		Assert.Contains("m_arrLabels_0: 1/10", Shown());
		Assert.False(game.m_sliderBar.activeSelf);

		Play(game, 10);

		Assert.Contains("m_arrFinishedLabels_0: 100%\nm_arrFinishedLabels_1: 10 / 10\nm_arrFinishedLabels_2: 0 / 10", Shown());
		Assert.Equal(10, game.m_gridReport.transform.childCount);
		// 1000 is 100 per row for the 10 report rows.
		Assert.Equal(1000f, game.m_gridReport.GetComponent<RectTransform>().sizeDelta.y);
		Assert.All(game.m_arrFinishedApes, a => Assert.Equal("theme_jungle_reward", a.overrideSprite.name));
		Assert.All(game.m_arrObjParticleSystems, p => Assert.True(p.GetComponent<ParticleSystem>().isPlaying));
		// The reward animation starts only after some seconds, so the test waits 3.3 seconds
		// before checking it.
		Frames(3.3f);
		Assert.All(game.m_arrFinishedApes, a => Assert.Equal("Reward", a.GetComponent<Animator>().lastStatePlayed));

		game.OnRetryClick();
		// Scene loads take effect at the end of a frame, so a frame is run before checking. Retry
		// reloads MathGame with a new script instance.
		PlayerLoop.Frame(0.02f);
		Assert.Equal("MathGame", PlayerLoop.activeScene);
		Assert.NotSame(game, Scenes.script);
		((SceneMathGame)Scenes.script).OnExitClick();
		PlayerLoop.Frame(0.02f);
		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
	}

	[Fact]
	public void KeypadTakesAtMostFourDigitsNoLeadingZeroAndASignThatToggles()
	{
		SceneMathGame game = Load<SceneMathGame>("MathGame");

		// A leading 0 takes no more digits, so "05" stays "0". After "-C-0" only the minus sign is
		// left, which is not an answer: the submit button stays hidden and submitting does
		// nothing.
		Type(game, "05");
		Assert.Equal("0", Elements(game)[4]);
		Type(game, "-C-0");
		Assert.Equal("-", Elements(game)[4]);
		Assert.False(game.m_butQuestion.gameObject.activeSelf);
		game.OnQuestionButton();
		Assert.False(game.m_goPanelQuestionResult.activeSelf);

		// The answer keeps at most four digits, so "-1234" is kept. The next "-" removes the sign,
		// and the 5 is dropped because the slot is full.
		Type(game, "123456");
		Assert.Equal("-1234", Elements(game)[4]);
		Type(game, "-5");
		Assert.Equal("1234", Elements(game)[4]);
		Assert.True(game.m_butQuestion.gameObject.activeSelf);
		game.OnQuestionButton();
		// After submitting, typing no longer changes the answer: the incorrect panel still shows
		// 1234, and one wrong answer is counted.
		Type(game, "7");
		Assert.Equal("1234", game.m_goIncorrectAnswer.GetComponentInChildren<Text>().text);
		Assert.Contains("m_arrLabels_2: 1", Shown());
	}

	[Fact]
	public void QuestionsAreSplitOverTheChosenOperationsTheLastTakingTheRest()
	{
		// Plus, minus and divide are chosen. The 10 questions split as 10 / 3 = 3 each, and the
		// last chosen operation, divide, takes the remaining 4.
		AppSettings.arrOperationSelection = new[] { 1, 1, 0, 1 };
		AppSettings.arrDivideTablesSelection = new List<int> { 3, 4 };
		SceneMathGame game = Load<SceneMathGame>("MathGame");

		List<string> signs = Play(game, 7);

		Assert.Equal((3, 3, 4), (signs.Count(s => s == "+"), signs.Count(s => s == "-"), signs.Count(s => s == "÷")));
		Assert.Contains("m_arrFinishedLabels_0: 70%", Shown());
		// At 70% three of the apes get the reward sprite and two get the empty one, and the
		// fireworks stay off.
		Assert.Equal(3, game.m_arrFinishedApes.Count(a => a.overrideSprite.name == "theme_jungle_reward"));
		Assert.Equal(2, game.m_arrFinishedApes.Count(a => a.overrideSprite.name == "theme_jungle_reward_empty"));
		Assert.False(game.m_arrObjParticleSystems[0].GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void TheFirstOperandFormatChecksThatSlotAndTheReportShowsTheRightValue()
	{
		// sum_variations = 0 puts the unknown in the first slot, so with table 6 the screen shows
		// "", "×", "6", "=" and the result in slot 4.
		AppSettings.sum_variations = 0;
		AppSettings.arrOperationSelection = new[] { 0, 0, 1, 0 };
		AppSettings.arrTimesTablesSelection = new List<int> { 6 };
		SceneMathGame game = Load<SceneMathGame>("MathGame");
		Assert.Equal("", Elements(game)[0]);
		Assert.Equal("× 6 =", string.Join(" ", Elements(game).Skip(1).Take(3)));

		string sRight = RightAnswer(game);
		Type(game, "99");
		game.OnQuestionButton();
		Assert.False(game.m_goCorrectAnswer.activeSelf);
		// After a wrong submit, the right value is written into the asked slot.
		Assert.Equal(sRight, Elements(game)[0]);
		game.OnPanelQuestionResult();
		Play(game, 9);

		ReportGridItem row = game.m_gridReport.transform.GetChild(0).GetComponent<ReportGridItem>();
		// The report row keeps the typed 99 and shows the right value beside slot A, not slot C.
		// Wrong rows are red (190, 32, 38) and right rows green (51, 160, 72).
		Assert.Equal("99", row.m_txtExerciseA.text);
		Assert.True(row.m_imageCorrectAnswerA.gameObject.activeSelf);
		Assert.False(row.m_imageCorrectAnswerC.gameObject.activeSelf);
		Assert.Equal(sRight, row.m_imageCorrectAnswerA.GetComponentInChildren<Text>().text);
		Assert.Equal((Color)new Color32(190, 32, 38, 255), row.m_imageBackground.color);
		ReportGridItem rightRow = game.m_gridReport.transform.GetChild(1).GetComponent<ReportGridItem>();
		Assert.Equal((Color)new Color32(51, 160, 72, 255), rightRow.m_imageBackground.color);
		Assert.False(rightRow.m_imageCorrectAnswerA.gameObject.activeSelf);
		Assert.Contains("m_arrFinishedLabels_0: 90%", Shown());
	}

	[Fact]
	public void EachRepeatOfAQuestionKeepsItsOwnAnswerInTheReport()
	{
		AppSettings.questions_per_test = 20;
		AppSettings.arrOperationSelection = new[] { 0, 0, 1, 0 };
		SceneMathGame game = Load<SceneMathGame>("MathGame");

		// Table 1 has ten questions, each asked twice; x is the answer in either format.
		HashSet<string> seen = new HashSet<string>();
		while (!game.m_goPanelFinished.activeSelf)
		{
			string sAnswer = RightAnswer(game);
			// The first time an answer comes up it is typed rightly. The repeat gets a trailing 0,
			// so it is wrong, giving 10 of 20.
			Type(game, seen.Add(sAnswer) ? sAnswer : sAnswer + "0");
			game.OnQuestionButton();
			game.OnPanelQuestionResult();
		}

		Assert.Contains("m_arrFinishedLabels_0: 50%\nm_arrFinishedLabels_1: 10 / 20", Shown());
		List<ReportGridItem> rows = Enumerable.Range(0, 20).Select(i => game.m_gridReport.transform.GetChild(i).GetComponent<ReportGridItem>()).ToList();
		Assert.Equal(10, rows.Count(r => r.m_imageBackground.color.Equals((Color)new Color32(51, 160, 72, 255))));
		// Every repeat has its own row: 10 green rows and 10 rows with a correction mark, rather
		// than one result shared by both askings.
		Assert.Equal(10, rows.Count(r => r.m_imageCorrectAnswerA.gameObject.activeSelf || r.m_imageCorrectAnswerC.gameObject.activeSelf));
	}

	[Fact]
	public void ATimedOutQuestionCountsAsWrongWithNoAnswer()
	{
		// A 2-second limit shows the slider. By 1.5 seconds the fill has turned red but no result
		// is shown yet; after 2.1 seconds the question has timed out.
		AppSettings.time_per_question = 2;
		SceneMathGame game = Load<SceneMathGame>("MathGame");
		Assert.True(game.m_sliderBar.activeSelf);

		Frames(1.5f);
		Assert.False(game.m_goPanelQuestionResult.activeSelf);
		Assert.Equal((Color)new Color32(190, 32, 38, 255), game.m_imageSliderBarFill.color);
		Frames(0.6f);

		Assert.True(game.m_goIncorrectAnswer.activeSelf);
		// A timeout shows the second child of the incorrect panel, and the bar is full at 1.
		Assert.True(game.m_goIncorrectAnswer.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(1f, game.m_sliderBar.GetComponent<Slider>().value);
		Type(game, "1");
		// Keys typed after the timeout are ignored, so no answer is shown, and the report records
		// "--" for it.
		Assert.Equal("", game.m_goIncorrectAnswer.GetComponentInChildren<Text>().text);
		game.OnPanelQuestionResult();
		Play(game, 0);
		Assert.Equal("--", game.m_gridReport.transform.GetChild(0).GetComponent<ReportGridItem>().m_txtExerciseC.text);
	}

	[Fact]
	public void ExercisesFollowTheirTablesAndRanges()
	{
		// A fixed seed makes the random questions the same on every run.
		MathExerciseGen gen = new MathExerciseGen(new System.Random(1));

		// Asking for 25 questions from a 10-row table still gives 25, and the first of 10 is 1 ×
		// 7.
		List<MathQuestion> times = gen.getTimesTable(7, 25, false);
		Assert.Equal(25, times.Count);
		Assert.Equal("1 × 7 = 7", gen.getTimesTable(7, 10, false)[0].GetCorrectSum());
		// Divide questions hold the dividend in slot 0, the divisor in slot 2 and the quotient in
		// slot 4.
		Assert.All(gen.getDivideTable(4, 10, true), q => Assert.Equal(int.Parse(q.m_arrString[0]), int.Parse(q.m_arrString[2]) * int.Parse(q.m_arrString[4])));
		Assert.All(gen.getRandomTimesTable(new List<int> { 2, 3 }, 15), q => Assert.Contains(q.m_arrString[2], new[] { "2", "3" }));

		List<MathQuestion> plus = gen.getPlus(5, 8, 10);
		Assert.Equal(10, plus.Select(q => q.GetCorrectSum()).Distinct().Count());
		// The range 5–8 bounds the result in slot 4, and the 10 sums are all different.
		Assert.All(plus, q => Assert.InRange(int.Parse(q.m_arrString[4]), 5, 8));
		// With results from 0 to 1 only 0 + 0, 0 + 1 and 1 + 0 exist, so 3 questions come back
		// instead of the 10 asked for.
		Assert.Equal(3, gen.getPlus(0, 1, 10).Count);
		// Minus results lie between 0 and the first operand, so there are no negative answers.
		Assert.All(gen.getMinus(0, 20, 10), q => Assert.InRange(int.Parse(q.m_arrString[4]), 0, int.Parse(q.m_arrString[0])));
	}
}
