/*
 * Runs one arithmetic quiz scene: Start asks MathExerciseGen for a question list split across the
 * operations enabled in AppSettings, shuffles it and shows one question at a time. Keypad handlers
 * build the answer string, and either the question button or the per-question timer in FixedUpdate
 * sets m_bSolved and calls VerifyAnswer. VerifyAnswer grades the answer, updates the counters and
 * shows the result panel. Closing that panel advances through OnNextButton, and after the last
 * question UpdateScreen switches to the finished panel with the percentage, reward images and a
 * per-question report. The shared flags m_bSolved, m_bFinished and m_bSumVariation_C decide what
 * each handler and draw method does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//--------------------------------------------------------------------------------------------------------------------------------------
public class SceneMathGame : MonoBehaviour 
{
	//-------------------------------------------------------------------------------------------------------------
	public const int EXERCISE_TYPE_PLUS = 0;
	public const int EXERCISE_TYPE_MINUS = 1;
	public const int EXERCISE_TYPE_TIMES = 2;
	public const int EXERCISE_TYPE_DIVIDE = 3;
	/// <summary>
	/// Particle systems that are all played together on the finished screen when the score is
	/// exactly 100 percent.
	/// </summary>
	public GameObject[] m_arrObjParticleSystems;
	public GameObject m_goStarParticle;
	public GameObject m_sliderBar;
	//-------------------------------------------------------------------------------------------------------------
	public GameObject[] m_arrExerciseElements;
	public Button m_butQuestion;
	public Button m_butExit;
	//-------------------------------------------------------------------------------------------------------------
	public Image m_imageSliderBarFill;
	//-------------------------------------------------------------------------------------------------------------
	public GameObject[] m_arrLabels;
	public GameObject[] m_arrFinishedLabels;
	//-------------------------------------------------------------------------------------------------------------
	public Image[] m_arrFinishedApes;
	//-------------------------------------------------------------------------------------------------------------
	public GameObject m_goPanelGame;
	public GameObject m_goPanelFinished;
	public GameObject m_goPanelFinishedResult;
	public GameObject m_goPanelQuestionResult;
	public GameObject m_goPanelKeyboard;
	//-------------------------------------------------------------------------------------------------------------
	public Sprite m_spriteClock;
	/// <summary>
	/// Loaded in Start from the current theme folder and assigned to the finished-screen images:
	/// filled for earned rewards, empty for the rest.
	/// </summary>
	private Sprite m_spriteFinishedReward;
	private Sprite m_spriteFinishedRewardEmpty;
	//-------------------------------------------------------------------------------------------------------------
	public GameObject m_gridReport;
	public GameObject m_PrefabReportItem;
	//-------------------------------------------------------------------------------------------------------------
	public GameObject m_goCorrectAnswer;
	public GameObject m_goIncorrectAnswer;
	/// <summary>
	/// Digits typed for the current question, with at most one leading minus sign.
	/// HandleKeyboardNumber caps it at 4 digits, or 5 characters with the sign.
	/// </summary>
	private string m_sKeyboardInput = string.Empty;
	private const int STATE_GAME = 0;
	private const int STATE_MENU = 1;
	private const int STATE_INFODLG = 2;
	private System.Random m_random = null;
	private ParticleSystem m_ParticleObj = null;
	private MathExerciseGen m_puzzle = null;
	/// <summary>
	/// Built once by LoadPuzzle and indexed by m_iQuestionNr. Each entry also receives the user's
	/// answer and its grade so the finished report can list them.
	/// </summary>
	private List<MathQuestion> m_arrQuestions = null;
	private int m_iQuestionNr = 0;
	/// <summary>
	/// Set by VerifyAnswer when the answer matched; the draw methods then show the typed input
	/// instead of the stored correct answer.
	/// </summary>
	private bool m_bCorrectAnswer = false;
	/// <summary>
	/// True from grading (button or timeout) until InitializeForPuzzle resets it. While true, the
	/// timer stops and keypad clicks are ignored.
	/// </summary>
	private bool m_bSolved = false;
	private int m_iCorrectAnswers = 0;
	private int m_iIncorrectAnswers = 0;
	/// <summary>
	/// Set by OnNextButton after the last question. From then on UpdateScreen draws the finished
	/// screen and the next button leaves the scene.
	/// </summary>
	private bool m_bFinished = false;
	//-------------------------------------------------------------------------------------------------------------
	private Color32 m_ColorBlue = new Color32(66, 92, 169, 255);
	private Color32 m_ColorLightBlue = new Color32(81, 165, 219, 255);
	private Color32 m_ColorGreen = new Color32(51, 160, 72, 255);
	private Color32 m_ColorRed = new Color32(190, 32, 38, 255);
	//-------------------------------------------------------------------------------------------------------------
	private float m_fTimeUsed = 0.0f;
	private List<GameObject> m_listReportElements = null;
	//-------------------------------------------------------------------------------------------------------------
	public AudioClip m_audioCorrect;
	public AudioClip m_audioIncorrect;
	public AudioClip m_audioButtonClick;
	public AudioClip m_audioCoins;
	//-------------------------------------------------------------------------------------------------------------
	private bool m_bSumVariation_C = true;
	/// <summary>
	/// Evaluated once when the component is created, so a time_per_question of zero or less turns
	/// the timer and its slider off for the whole scene.
	/// </summary>
	private bool m_bTimeLimit = (AppSettings.time_per_question > 0);
	//-------------------------------------------------------------------------------------------------------------
	private void Awake() 
	{
		PlayButtonSound();
	}
	//-------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	private void Start () 
	{
		m_random = new System.Random();
		
		// The theme name is the prefix of the reward sprite resources, e.g. a theme "x" loads
		// "x_reward" and "x_reward_empty". A missing sprite is only logged, and the images then
		// get a null override.
		string sfolder = AppSettings.arrThemes[AppSettings.background_index];
		m_spriteFinishedReward = Resources.Load<Sprite>(sfolder + "_reward");
		m_spriteFinishedRewardEmpty = Resources.Load<Sprite>(sfolder + "_reward_empty");
		if(m_spriteFinishedReward==null || m_spriteFinishedRewardEmpty==null)
		{
			Log.Msg("Reward sprites not loaded");
		}
			
		
		m_puzzle = new MathExerciseGen(m_random);
		m_arrExerciseElements[1].GetComponent<Image>().color = m_ColorBlue;
		m_arrExerciseElements[2].GetComponent<Image>().color = m_ColorBlue;
		m_arrExerciseElements[3].GetComponent<Image>().color = m_ColorBlue;
		
		// LoadPuzzle needs m_puzzle, and it reaches InitializeForPuzzle, which reads the question
		// list and draws the first question. The panels are set up before it.
		ShowGamePanel();
		LoadPuzzle();
		UpdateScreen();
		
		m_fTimeUsed = 0.0f;
		Helper.SetObjectVisible(m_sliderBar.gameObject, m_bTimeLimit);
		
		Helper.ShowBannerAd(true);
		Helper.LoadInterstitialAd();
		
	}
	//-------------------------------------------------------------------------------------------------------------
	private void FixedUpdate()
	{
		// Runs the question timer on Unity's fixed step. Inside FixedUpdate, Time.deltaTime
		// returns the fixed timestep.
		UpdateTime();
	}
	//-------------------------------------------------------------------------------------------------------------
	private void UpdateTime()
	{
		if(m_bTimeLimit == true)
		{
			if(m_bSolved == false)
			{
				m_fTimeUsed += Time.deltaTime;
				// Fraction of the allowed time used, capped at 1 for the slider. For example, with
				// 15 seconds allowed, 10 seconds used gives about 0.67, which is past the 0.66
				// threshold below, so the fill turns red.
				float ftimeratio = m_fTimeUsed / AppSettings.time_per_question;
				if(ftimeratio > 1.0f)
				{
					ftimeratio = 1.0f;
				}
				
				m_sliderBar.GetComponent<Slider>().value = ftimeratio;
				m_imageSliderBarFill.color = (ftimeratio > .66f) ? m_ColorRed : m_ColorGreen;
				
				// On timeout the question is marked solved before grading, so this branch runs
				// only once per question. Whatever has been typed, possibly nothing, is graded.
				if(m_fTimeUsed > AppSettings.time_per_question)
				{
					m_bSolved = true;
					VerifyAnswer();
				}
			}
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void ShowGamePanel()
	{
		Helper.SetObjectVisible(m_goPanelGame, true);
		Helper.SetObjectVisible(m_goPanelFinished, false);
		Helper.SetObjectVisible(m_goPanelFinishedResult, false);
		Helper.SetObjectVisible(m_goPanelQuestionResult, false);
	}
	//-------------------------------------------------------------------------------------------------------------
	private void ShowFinishedPanel()
	{
		Helper.SetObjectVisible(m_goPanelGame, false);
		Helper.SetObjectVisible(m_goPanelFinished, true);
		Helper.SetObjectVisible(m_goPanelFinishedResult, true);
		Helper.SetObjectVisible(m_goPanelQuestionResult, true);
		InitFinishedReport();
	}
	//-------------------------------------------------------------------------------------------------------------
	private int getNrOfSelections()
	{
		int iSelectionCount = 0;
		for(int iSelectionIndex=0; iSelectionIndex < AppSettings.arrOperationSelection.Length; iSelectionIndex++)
		{
			if(AppSettings.arrOperationSelection[iSelectionIndex] == 1)
			{
				iSelectionCount++;
			}
		}
		return iSelectionCount;
	}
	//-------------------------------------------------------------------------------------------------------------
	private bool needPuzzleType(int i)
	{
		return AppSettings.arrOperationSelection[i] == 1;
	}
	//-------------------------------------------------------------------------------------------------------------
	private void LoadPuzzle() 
	{
		int nboperations = getNrOfSelections();
		// Splits questions_per_test evenly over the selected operations. Whichever selected
		// operation comes last in the order plus, minus, times, divide also takes the remainder.
		// Example: 10 questions with three operations gives n = 3 and remainder = 1, so the takes
		// are 3, 3 and 4.
		int n = AppSettings.questions_per_test/nboperations;
		int remainder = AppSettings.questions_per_test%nboperations;
		int count = 0;
		int ntake = 0;
		List<MathQuestion> arrToAdd = null;
		if(needPuzzleType(EXERCISE_TYPE_PLUS))
		{
			count ++;
			// count is the position of this operation among the selected ones, so only the last
			// selected operation gets n + remainder.
			ntake = (nboperations == count) ? n+remainder : n;
			arrToAdd = m_puzzle.getPlus(AppSettings.plus_lower_limit, AppSettings.plus_upper_limit ,ntake);
			if(m_arrQuestions == null)
			{
				m_arrQuestions = arrToAdd;
			}
			else
			{
				m_arrQuestions.AddRange(arrToAdd);
			}
		}
		
		if(needPuzzleType(EXERCISE_TYPE_MINUS))
		{
			count ++;
			ntake = (nboperations == count) ? n+remainder : n;
			arrToAdd = m_puzzle.getMinus(AppSettings.minus_lower_limit, AppSettings.minus_upper_limit ,ntake);
			if(m_arrQuestions == null)
			{
				m_arrQuestions = arrToAdd;
			}
			else
			{
				m_arrQuestions.AddRange(arrToAdd);
			}
		}

		if(needPuzzleType(EXERCISE_TYPE_TIMES))
		{
			count ++;
			ntake = (nboperations == count) ? n+remainder : n;
			// With more than one selected times table, questions are mixed across the tables.
			// Otherwise only the first entry of the selection is used.
			if(AppSettings.arrTimesTablesSelection.Count > 1)
			{
				arrToAdd = m_puzzle.getRandomTimesTable(AppSettings.arrTimesTablesSelection, ntake);
			}
			else
			{
				arrToAdd = m_puzzle.getTimesTable(AppSettings.arrTimesTablesSelection[0] ,ntake, true);
			}
			if(m_arrQuestions == null)
			{
				m_arrQuestions = arrToAdd;
			}
			else
			{
				m_arrQuestions.AddRange(arrToAdd);
			}
		}
		
		if(needPuzzleType(EXERCISE_TYPE_DIVIDE))
		{
			count ++;
			ntake = (nboperations == count) ? n+remainder : n;
			if(AppSettings.arrDivideTablesSelection.Count > 1)
			{
				arrToAdd = m_puzzle.getRandomDivideTable(AppSettings.arrDivideTablesSelection, ntake);
			}
			else
			{
				arrToAdd = m_puzzle.getDivideTable(AppSettings.arrDivideTablesSelection[0] ,ntake, true);
			}
			if(m_arrQuestions == null)
			{
				m_arrQuestions = arrToAdd;
			}
			else
			{
				m_arrQuestions.AddRange(arrToAdd);
			}
		}
		
		// Shuffling mixes the per-operation blocks that were appended in order, and the index then
		// restarts at the first question.
		Helper.Shuffle(m_arrQuestions);
		m_iQuestionNr = 0;

		InitializeForPuzzle();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void LoadNextPuzzle(bool setMenuState)
	{
		m_iQuestionNr ++;
		InitializeForPuzzle();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void InitializeForPuzzle()
	{
		System.Random random = new System.Random();
		// sum_variations 2 always asks for the value in cell 4 and 0 always asks for the value in
		// cell 0. With 4, the choice is made at random for each question. Any other value keeps
		// the previous choice, which starts as true.
		if(AppSettings.sum_variations == 2) 
		{
			m_bSumVariation_C = true;
		}
		else if(AppSettings.sum_variations == 0)
		{
			m_bSumVariation_C = false;
		}
		else if(AppSettings.sum_variations == 4) 
		{
			m_bSumVariation_C = (random.Next(0,2) == 1);
		}

		// Resets the per-question state. Clearing m_bSolved restarts the timer and re-enables the
		// keypad, and the question button stays hidden until something is typed.
		m_bCorrectAnswer = false;
		m_sKeyboardInput = string.Empty;
		m_fTimeUsed = 0;
		m_bSolved = false;
		Helper.SetObjectVisible(m_butQuestion.gameObject, false);
		
		if(m_bSumVariation_C == true)
		{
			InitMathQuestion_C();
		}
		else
		{
			InitMathQuestion_A();
		}
		
		UpdateScreen();
	}
	//-------------------------------------------------------------------------------------------------------------
	private bool CheckAnswer()
	{
		bool result = false;
		// Empty input is recorded as "--" for the report, and VerifyAnswer checks this marker to
		// show its extra hint.
		m_arrQuestions[m_iQuestionNr].sAnswerUser = (m_sKeyboardInput.Length == 0) ? "--" : m_sKeyboardInput;
		if(m_bSumVariation_C == true)
		{
			// Compares case-insensitively against the stored string in the cell the user had to
			// fill, index 4 or index 0. Comparison is textual, so "07" would not equal "7". The
			// keypad prevents leading zeros.
			result = (string.Compare(m_sKeyboardInput, m_arrQuestions[m_iQuestionNr].m_arrString[4], true) == 0);
		}
		else
		{
			result = (string.Compare(m_sKeyboardInput, m_arrQuestions[m_iQuestionNr].m_arrString[0], true) == 0);
		}
		// The grade and which cell was asked are saved on the question for the finished report.
		// Calling this again gives the same result, because the input has not changed.
		m_arrQuestions[m_iQuestionNr].bCorrect = result;
		m_arrQuestions[m_iQuestionNr].bAnswerC = m_bSumVariation_C;
		return result;
	}
	//-------------------------------------------------------------------------------------------------------------
	private void DrawMathQuestion_C()
	{
		// After grading, the answer cell shows the input if it was correct and otherwise the
		// stored answer, so the correct value is displayed either way. Before grading it echoes
		// the current input.
		if(m_bSolved == true)
		{
			if(m_bCorrectAnswer == true)
			{
				Helper.SetChildText(m_arrExerciseElements[4], m_sKeyboardInput, true, true);
				m_arrExerciseElements[4].GetComponent<Image>().color = m_ColorGreen;
			}
			else
			{
				Helper.SetChildText(m_arrExerciseElements[4], m_arrQuestions[m_iQuestionNr].m_arrString[4], true, true);
				m_arrExerciseElements[4].GetComponent<Image>().color = m_ColorGreen;
			}
		}
		else
		{
			Helper.SetChildText(m_arrExerciseElements[4], m_sKeyboardInput, true, true);
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void DrawMathQuestion_A()
	{
		if(m_bSolved == true)
		{
			if(m_bCorrectAnswer == true)
			{
				Helper.SetChildText(m_arrExerciseElements[0], m_sKeyboardInput, true, true);
				m_arrExerciseElements[0].GetComponent<Image>().color = m_ColorGreen;
			}
			else
			{
				Helper.SetChildText(m_arrExerciseElements[0], m_arrQuestions[m_iQuestionNr].m_arrString[0], true, true);
				m_arrExerciseElements[0].GetComponent<Image>().color = m_ColorGreen;
			}
		}
		else
		{
			Helper.SetChildText(m_arrExerciseElements[0], m_sKeyboardInput, true, true);
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void UpdateScreen()
	{
		if(m_bFinished == false)
		{
			if(m_bSumVariation_C == true)
			{
				DrawMathQuestion_C();
			}
			else
			{
				DrawMathQuestion_A();
			}
			DrawGameScore();
		}
		else
		{
			DrawFinishedScore();
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void InitMathQuestion_C()
	{
		// Fills the four given cells and leaves cell 4 for the answer, drawn light blue as the
		// input cell.
		Helper.SetChildText(m_arrExerciseElements[0], m_arrQuestions[m_iQuestionNr].m_arrString[0], true, true);
		Helper.SetChildText(m_arrExerciseElements[1], m_arrQuestions[m_iQuestionNr].m_arrString[1], true, true);
		Helper.SetChildText(m_arrExerciseElements[2], m_arrQuestions[m_iQuestionNr].m_arrString[2], true, true);
		Helper.SetChildText(m_arrExerciseElements[3], m_arrQuestions[m_iQuestionNr].m_arrString[3], true, true);
		m_arrExerciseElements[0].GetComponent<Image>().color = m_ColorBlue;
		m_arrExerciseElements[4].GetComponent<Image>().color = m_ColorLightBlue;
	}
	//-------------------------------------------------------------------------------------------------------------
	private void InitMathQuestion_A()
	{
		// The mirror layout: cells 1 to 4 are given and cell 0 is the light blue input cell.
		Helper.SetChildText(m_arrExerciseElements[1], m_arrQuestions[m_iQuestionNr].m_arrString[1], true, true);
		Helper.SetChildText(m_arrExerciseElements[2], m_arrQuestions[m_iQuestionNr].m_arrString[2], true, true);
		Helper.SetChildText(m_arrExerciseElements[3], m_arrQuestions[m_iQuestionNr].m_arrString[3], true, true);
		Helper.SetChildText(m_arrExerciseElements[4], m_arrQuestions[m_iQuestionNr].m_arrString[4], true, true);
		m_arrExerciseElements[0].GetComponent<Image>().color = m_ColorLightBlue;
		m_arrExerciseElements[4].GetComponent<Image>().color = m_ColorBlue;
	}
	//-------------------------------------------------------------------------------------------------------------
	private void DrawGameScore()
	{
		// Question position is shown 1-based, e.g. index 0 of 12 questions reads "1/12".
		Helper.SetChildText(m_arrLabels[0], (m_iQuestionNr+1).ToString() + "/" + m_arrQuestions.Count.ToString(), true, true);
		Helper.SetChildText(m_arrLabels[1], m_iCorrectAnswers.ToString(), true, true);
		Helper.SetChildText(m_arrLabels[2], m_iIncorrectAnswers.ToString(), true, true);
	}
	//-------------------------------------------------------------------------------------------------------------
	private void DrawFinishedScore()
	{
		ShowFinishedPanel();
		int ipercentage = 0;
		if(m_iCorrectAnswers + m_iIncorrectAnswers > 0)
		{
			// Integer percentage, truncated: 7 correct out of 9 answered gives 77. The guard
			// avoids dividing by zero when nothing was answered.
			ipercentage = (int)((m_iCorrectAnswers*100.0f)/(m_iCorrectAnswers+m_iIncorrectAnswers));
		}
		Helper.SetChildText(m_arrFinishedLabels[0], ipercentage.ToString() + "%", true, true);
		Helper.SetChildText(m_arrFinishedLabels[1], m_iCorrectAnswers.ToString() + " / " + m_arrQuestions.Count.ToString(), true, true);
		Helper.SetChildText(m_arrFinishedLabels[2], m_iIncorrectAnswers.ToString() + " / " + m_arrQuestions.Count.ToString(), true, true);
		

		// One reward per full 20 percent: 77 gives 3 filled images and 100 gives 5. Images past
		// the count get the empty sprite.
		int nstars = ipercentage / 20;
		for(int i=0; i < m_arrFinishedApes.Length; i++)
		{
			if(i < nstars)
			{
				m_arrFinishedApes[i].overrideSprite = m_spriteFinishedReward;
			}
			else
			{
				m_arrFinishedApes[i].overrideSprite = m_spriteFinishedRewardEmpty;
			}
		}
		ShowRewardsAnimation();
		if(ipercentage == 100)
		{
			ShowFireWorks();
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void ShowRewardsAnimation()
	{
		for(int i=0; i < m_arrFinishedApes.Length; i++)
		{
			// Starts the animations 0.8 seconds apart, so image 2 starts its animation after 1.6
			// seconds.
			StartCoroutine(CoroutinePlayRewardAnimation(i, i*.8f));
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	IEnumerator CoroutinePlayRewardAnimation(int iAnimationIndex, float fDelay) 
	{
		yield return new WaitForSeconds(fDelay);
		m_arrFinishedApes[iAnimationIndex].GetComponent<Animator>().Play("Reward");
    }
	//-------------------------------------------------------------------------------------------------------------
	private void ShowFireWorks()
	{
		foreach(GameObject goParticuleSystem in m_arrObjParticleSystems)
		{
			goParticuleSystem.GetComponent<ParticleSystem>().Play();
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void InitFinishedReport()
	{
		m_listReportElements = new List<GameObject>();
		int iItemIndex = 1;
		foreach(MathQuestion mathQuestion in m_arrQuestions)
		{
			// One report row per question, numbered from 1 in list order (the shuffled order). The
			// rows are kept in m_listReportElements so OnDestroy can remove them.
			GameObject goItem = GameObject.Instantiate(m_PrefabReportItem);
			m_listReportElements.Add(goItem);
			goItem.transform.SetParent(m_gridReport.transform, false);
			goItem.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
			goItem.GetComponent<ReportGridItem>().Initialize(iItemIndex.ToString(), mathQuestion);
			iItemIndex ++;
		}
		
		// Sizes the report grid to fit every row: (cell height + vertical spacing) multiplied by
		// the question count. Width is left at 0.
		m_gridReport.GetComponent<RectTransform>().sizeDelta = 
			new Vector2(0, (m_gridReport.GetComponent<GridLayoutGroup>().cellSize.y + m_gridReport.GetComponent<GridLayoutGroup>().spacing.y) * m_arrQuestions.Count);
	}
	//-------------------------------------------------------------------------------------------------------------
	private void VerifyAnswer()
	{
		Log.Msg("verify answer");
		Helper.ShowBannerAd(true);
		
		// Hides the controls that could change or skip the answer while the result panel is up.
		// OnPanelQuestionResult and OnQuestionResult restore them.
		Helper.SetObjectVisible(m_butExit.gameObject, false);
		Helper.SetObjectVisible(m_butQuestion.gameObject, false);
		Helper.SetObjectVisible(m_goPanelQuestionResult, true);
		Helper.SetObjectVisible(m_goPanelKeyboard, false);
		// CheckAnswer writes the same values on each call, so calling it here and again below
		// gives consistent results.
		Helper.SetObjectVisible(m_goCorrectAnswer.gameObject, CheckAnswer());
		Helper.SetObjectVisible(m_goIncorrectAnswer.gameObject, !CheckAnswer());
		if(CheckAnswer() == true)
		{
			m_goStarParticle.GetComponent<ParticleSystem>().Play();
			Helper.SetChildText(m_goCorrectAnswer, m_sKeyboardInput, true, true);
			m_iCorrectAnswers ++;
			m_bCorrectAnswer = true;
			if(AppSettings.sound_enabled) 
			{
				GetComponent<AudioSource>().PlayOneShot(m_audioCorrect);
			}
		}
		else
		{
			Helper.SetChildText(m_goIncorrectAnswer, m_sKeyboardInput, true, true);
			// The second child of the incorrect panel is shown only when nothing was entered, that
			// is, when the stored answer is the "--" marker.
			bool bVisible = (string.Compare(m_arrQuestions[m_iQuestionNr].sAnswerUser, "--") == 0);
			Helper.SetObjectVisible(m_goIncorrectAnswer.transform.GetChild(1).gameObject, bVisible);
			m_iIncorrectAnswers ++;
			if(AppSettings.sound_enabled) 
			{
				GetComponent<AudioSource>().PlayOneShot(m_audioIncorrect);
			}
		}
		UpdateScreen();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void HandleKeyboardClick(string sKeyClicked)
	{
		// Input is frozen once the question is graded, until the next question resets m_bSolved.
		if(m_bSolved == true)
		{
			return;
		}
		PlayButtonSound();
		if(sKeyClicked == "C")
		{
			HandleInputClear();
		}
		else if (sKeyClicked == "-")
		{
			HandleInputMinus();
		}
		else
		{
			HandleKeyboardNumber(int.Parse(sKeyClicked));
		}
		// The question button appears only when there is something to grade. A lone "-" does not
		// count, and OnQuestionButton applies the same rule.
		bool bShowButtonQuestion = (m_sKeyboardInput.Length > 0);
		if(m_sKeyboardInput.Length == 1 && m_sKeyboardInput.StartsWith("-"))
		{
			bShowButtonQuestion = false;
		}
		Helper.SetObjectVisible(m_butQuestion.gameObject, bShowButtonQuestion);
		UpdateScreen();
	}
	//-------------------------------------------------------------------------------------------------------------
	private void HandleKeyboardNumber(int iNumber)
	{
		// The sign does not count toward the 4-digit limit.
		int iMaxLength = (m_sKeyboardInput.StartsWith("-"))? 5 : 4;
		// Rejects a digit when the input is full, when it is a lone "0" (no leading zeros), or
		// when it would form "-0". Example: "-12" then 3 gives "-123", while "0" then 5 stays "0".
		if(	
			(m_sKeyboardInput.Length == iMaxLength) || 
			(m_sKeyboardInput.StartsWith("0")) ||
			(m_sKeyboardInput.StartsWith("-") && iNumber == 0 && m_sKeyboardInput.Length == 1) 
			)
		{
			return;
		}
		m_sKeyboardInput += iNumber.ToString();
	}
	//-------------------------------------------------------------------------------------------------------------
	private void HandleInputMinus()
	{
		// A lone "0" cannot take a sign. Otherwise the minus key toggles: "12" becomes "-12",
		// "-12" becomes "12", and empty input becomes "-".
		if(m_sKeyboardInput.StartsWith("0"))
		{
			return;
		}
		if(m_sKeyboardInput.StartsWith("-") == false)
		{
			m_sKeyboardInput = "-" + m_sKeyboardInput;
		}
		else
		{
			m_sKeyboardInput = m_sKeyboardInput.Substring(1);
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void HandleInputClear()
	{
		m_sKeyboardInput = string.Empty;
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnQuestionButton()
	{
		Log.Msg("button question clicked");
		// Ignores the click when nothing gradable has been typed, matching the visibility rule in
		// HandleKeyboardClick.
		if(m_sKeyboardInput.Length == 0 || m_sKeyboardInput.Length == 1 && m_sKeyboardInput.StartsWith("-"))
		{
			return;
		}
		m_bSolved = true;
		VerifyAnswer();
	}
	//-------------------------------------------------------------------------------------------------------------
	private void PlayButtonSound()
	{
		if(AppSettings.sound_enabled) 
		{
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	private void LeaveScene(bool bRetry = false)
	{
		if(AppConfig.MustShowAds() == true)
		{
			// The coin count is taken before the video ad. The coin sound plays only in the coins
			// version, with sound on, and if the count rose by the time ShowVideoAd returned.
			int coins_collected = AppSettings.coins_collected;
			Helper.ShowVideoAd();
			if(AppConfig.ISCoinsVersion() && (AppSettings.coins_collected > coins_collected) && AppSettings.sound_enabled) 
			{
				StartCoroutine("PlayCoinsSound");
			}
		}

		// Exit goes to the main scene, and retry reloads this scene, which builds a new question
		// set in Start.
		if(bRetry == false)
		{
			Helper.LoadScene(AppConfig.SCENE_SET_MAIN);
		}
		else
		{
			Helper.LoadScene(AppConfig.SCENE_MATH_GAME);
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	IEnumerator PlayCoinsSound() 
	{
		GetComponent<AudioSource>().PlayOneShot(m_audioCoins);
		yield return new WaitForSeconds(m_audioCoins.length);
	}
	//-------------------------------------------------------------------------------------------------------------
	private void DestroyReportElements()
	{
		// Detaches each report row from the grid before destroying it. Rows that are already
		// destroyed compare equal to null and are skipped.
		if(m_listReportElements != null)
		{
			foreach(GameObject goReportElement in m_listReportElements)
			{
				if(goReportElement != null)
				{
					goReportElement.transform.SetParent(null);
					GameObject.Destroy(goReportElement);
				}
			}
			m_listReportElements.Clear();
		}
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_0_Click()
	{
		// Keypad button handlers. Each one forwards its key text to HandleKeyboardClick, which
		// parses digit keys with int.Parse.
		HandleKeyboardClick("0");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_1_Click()
	{
		HandleKeyboardClick("1");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_2_Click()
	{
		HandleKeyboardClick("2");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_3_Click()
	{
		HandleKeyboardClick("3");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_4_Click()
	{
		HandleKeyboardClick("4");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_5_Click()
	{
		HandleKeyboardClick("5");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_6_Click()
	{
		HandleKeyboardClick("6");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_7_Click()
	{
		HandleKeyboardClick("7");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_8_Click()
	{
		HandleKeyboardClick("8");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_9_Click()
	{
		HandleKeyboardClick("9");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void On_C_Click()
	{
		HandleKeyboardClick("C");
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnNextButton()
	{
		PlayButtonSound();
		// After the last question the first press only sets m_bFinished, and UpdateScreen below
		// then draws the finished screen. A later press leaves the scene.
		if(m_bFinished == true)
		{
			LeaveScene();
		}
		else
		{
			if(m_iQuestionNr == (m_arrQuestions.Count - 1))
			{
				m_bFinished = true;
			}
			else
			{
				LoadNextPuzzle(false);
			}
		}
		UpdateScreen();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnExitClick()
	{
		LeaveScene();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnRetryClick()
	{
		LeaveScene(true);
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnPanelQuestionResult()
	{
		// Restores the keypad and exit button that VerifyAnswer hid, then advances as the next
		// button does.
		Helper.SetObjectVisible(m_goPanelQuestionResult, false);
		Helper.SetObjectVisible(m_goPanelKeyboard, true);
		Helper.SetObjectVisible(m_butExit.gameObject, true);
		OnNextButton();
	}
	//-------------------------------------------------------------------------------------------------------------
	public void OnQuestionResult()
	{
		// Does the same as OnPanelQuestionResult: restores the keypad and exit button, then
		// advances.
		Helper.SetObjectVisible(m_goPanelQuestionResult, false);
		Helper.SetObjectVisible(m_goPanelKeyboard, true);
		Helper.SetObjectVisible(m_butExit.gameObject, true);
		OnNextButton();
	}
	//-------------------------------------------------------------------------------------------------------------
	private void OnDestroy()
	{
		// Removes the report rows created for the finished screen when this component is
		// destroyed.
		DestroyReportElements();
	}
	//-------------------------------------------------------------------------------------------------------------
}
