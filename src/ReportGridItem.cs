/*
 * One row of a results report: lays out a MathQuestion's five tokens in text slots and colours the
 * row green or red by whether the user answered correctly. For a wrong answer, the slot the user
 * filled in, result C or first operand A as chosen by bAnswerC, shows the user's answer, and a
 * green badge beside it shows the correct value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportGridItem : MonoBehaviour
{
    public Image m_imageExerciseA;
    public Text m_txtExerciseA;

    public Image m_imageExerciseSign;
    public Text m_txtExerciseSign;

    public Image m_imageExerciseB;
    public Text m_txtExerciseB;

    public Image m_imageExerciseEquals;
    public Text m_txtExerciseEquals;

    public Image m_imageExerciseC;
    public Text m_txtExerciseC;

    public Image m_imageCorrectAnswerA;
    public Image m_imageCorrectAnswerC;

    public Image m_imageBackground;

    private string m_sCorrectAnswer;
    private string m_sWrongAnswer;


    private bool m_bTypeC = true;
    private bool m_bCorrect = true;
    private bool m_bShowCorrect = true;

    /// <summary>
    /// Green marks correct and red wrong; m_ColorNone is fully transparent and hides an image.
    /// </summary>
    private Color32 m_ColorGreen = new Color32(51, 160, 72, 255);
    private Color32 m_ColorRed = new Color32(190, 32, 38, 255);
    private Color32 m_ColorNone = new Color32(0, 0, 0, 0);

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SwitchAnswer()
    {
        // m_bShowCorrect starts true, so the first call turns the answer slot red.
        m_bShowCorrect = !m_bShowCorrect;

        if(m_bTypeC)
        {
            m_imageExerciseC.color = m_bShowCorrect ? m_ColorGreen : m_ColorRed;
        }
        else
        {
            m_imageExerciseA.color = m_bShowCorrect ? m_ColorGreen : m_ColorRed;
        }
    }

	public void Initialize(string sNumber, MathQuestion MathQ)
    {
        // Both badges are cleared first and then shown only for a wrong answer in their own slot,
        // so a reused row drops an earlier result's badge.
        m_imageCorrectAnswerA.color = m_ColorNone;
        m_imageCorrectAnswerC.color = m_ColorNone;

        m_bTypeC = MathQ.bAnswerC;
        m_bCorrect = MathQ.bCorrect;

        if (m_bCorrect)
        {
            m_sCorrectAnswer = m_bTypeC ? MathQ.m_arrString[4] : MathQ.m_arrString[0];
            m_sWrongAnswer = string.Empty;
            m_imageBackground.color = m_ColorGreen;
        }
        else 
        {
            m_sCorrectAnswer = string.Empty;
            m_sWrongAnswer = MathQ.sAnswerUser;
            m_imageBackground.color = m_ColorRed;
        }

        Helper.SetObjectVisible(m_imageCorrectAnswerA.gameObject, !m_bCorrect && !m_bTypeC);
        Helper.SetObjectVisible(m_imageCorrectAnswerC.gameObject, !m_bCorrect && m_bTypeC);

        // The answer slot's image keeps its colour; the other four slots become transparent.
        if (m_bTypeC)
        {
            m_imageExerciseA.color = m_ColorNone;
        }
        else
        {
            m_imageExerciseC.color = m_ColorNone;
        }

        m_imageExerciseSign.color = m_ColorNone;
        m_imageExerciseB.color = m_ColorNone;
        m_imageExerciseEquals.color = m_ColorNone;

		m_txtExerciseA.text = MathQ.m_arrString[0];
		m_txtExerciseSign.text = MathQ.m_arrString[1];
		m_txtExerciseB.text = MathQ.m_arrString[2];
		m_txtExerciseEquals.text = MathQ.m_arrString[3];
		m_txtExerciseC.text = MathQ.m_arrString[4];

        // Example: 7 × 8 = 56 with bAnswerC true and user answer 54 gives a red row, "54" in slot
        // C and a green C badge reading "56".
        if (!m_bCorrect)
        {
            if (m_bTypeC)
            {
                m_txtExerciseC.text = m_bCorrect ? m_sCorrectAnswer : m_sWrongAnswer;

                if (!m_bCorrect)
                {
                    m_imageCorrectAnswerC.color = m_ColorGreen;
                    // The badge's text is its first Text child, which must exist.
                    m_imageCorrectAnswerC.GetComponentInChildren<Text>().text = MathQ.m_arrString[4];
                }
            }
            else
            {
                m_txtExerciseA.text = m_bCorrect ? m_sCorrectAnswer : m_sWrongAnswer;

                if (!m_bCorrect)
                {
                    m_imageCorrectAnswerA.color = m_ColorGreen;
                    m_imageCorrectAnswerA.GetComponentInChildren<Text>().text = MathQ.m_arrString[0];
                }
            }
        }
	}
}
