/*
 * Builds arithmetic question lists: full multiplication and division tables up to
 * AppSettings.times_divide_upper_limit, pooled tables from a selection, and random addition and
 * subtraction within a range. Table methods pass their lists to getCollectionOfSpecificSize, which
 * optionally shuffles, then repeats or trims to the requested count. Addition and subtraction draw
 * from the Random given to the constructor and skip pairs already used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MathQuestion
{
    public bool bCorrect;

    /// <summary>
    /// Tokens in display order: [0] first operand, [1] sign, [2] second operand, [3] "=", [4]
    /// result. bAnswerC tells ReportGridItem whether the result or the first operand is the slot
    /// the user filled in.
    /// </summary>
    public string[] m_arrString = new string[5];
    public string sAnswerUser = string.Empty;
    public bool bAnswerC = true;

    public MathQuestion(string sElement1, string sElement2, string sSign, string sAnswer)
    {
        m_arrString[0] = sElement1;
        m_arrString[1] = sSign;
        m_arrString[2] = sElement2;
        m_arrString[3] = "=";
        m_arrString[4] = sAnswer;
    }

    public string GetCorrectSum()
    {
        return m_arrString[0] + " " + m_arrString[1] + " " + m_arrString[2] + " " + m_arrString[3] + " " + m_arrString[4];
    }
}

public class MathExerciseGen
{
    private System.Random m_random;
    /// <summary>
    /// Signs are read once when the generator is created; settings changed later do not affect
    /// existing instances.
    /// </summary>
    private string m_sDivideSign = AppSettings.GetDivideSign();
    private string m_sMultiplySign = AppSettings.GetMultiplySign();

    public MathExerciseGen(System.Random random)
    {
        m_random = random;
    }

    public List<MathQuestion> getTimesTable(int iTable, int iQuestions, bool bShuffle)
    {
        List<MathQuestion> arrListMathQuestions = new List<MathQuestion>();

        for (int x = 1; x <= AppSettings.times_divide_upper_limit; x++)
        {
            // Table 3 with limit 10 gives 1 × 3 = 3 through 10 × 3 = 30.
            arrListMathQuestions.Add(new MathQuestion(x.ToString(), iTable.ToString(), m_sMultiplySign, (x * iTable).ToString()));
        }

        return getCollectionOfSpecificSize(arrListMathQuestions, iQuestions, bShuffle);
    }

    public List<MathQuestion> getDivideTable(int iTable, int iQuestions, bool bShuffle)
    {
        List<MathQuestion> arrListMathQuestions = new List<MathQuestion>();

        for (int x = 1; x <= AppSettings.times_divide_upper_limit; x++)
        {
            // The dividend is built as x * table, so every answer is a whole number: table 3 gives
            // 3 ÷ 3 = 1 through 30 ÷ 3 = 10.
            arrListMathQuestions.Add(new MathQuestion((x * iTable).ToString(), iTable.ToString(), m_sDivideSign, x.ToString()));
        }
        return getCollectionOfSpecificSize(arrListMathQuestions, iQuestions, bShuffle);
    }

    private List<MathQuestion> getCollectionOfSpecificSize(List<MathQuestion> arrListIn, int iSize, bool bShuffle)
    {
        List<MathQuestion> arrListOut = new List<MathQuestion>();
        arrListOut.AddRange(arrListIn);

        if (bShuffle)
        {
            arrListOut.Shuffle();
        }

        if (iSize > arrListIn.Count)
        {
            // Each cycle appends a copy of the list to itself, doubling it. With 10 items and iSize 25 this
            // gives 1 + 1 = 2 cycles, so 10 → 20 → 40, and 15 rows are then removed from the
            // front.
            int iAddCycles = (iSize / arrListIn.Count) - 1;     //subtract 1 since we already have 1 times the list

            if ((iSize % arrListIn.Count) > 0)
            {
                iAddCycles++;
            }

            for (int x = 0; x < iAddCycles; x++)
            {
                // Copies are new objects with the same tokens; the index swap matches the
                // constructor's sign-third parameter order.
                arrListOut.AddRange(arrListOut.Select(q => new MathQuestion(q.m_arrString[0], q.m_arrString[2], q.m_arrString[1], q.m_arrString[4])).ToList());
            }
        }

        if (iSize < arrListOut.Count)
        {
            int iNumberOfItemsToRemove = arrListOut.Count - iSize;

            // Removing from the front keeps the last iSize items.
            for (int i = 0; i < iNumberOfItemsToRemove; i++)
            {
                arrListOut.RemoveAt(0);
            }
        }


        return arrListOut;
    }

    public List<MathQuestion> getRandomTimesTable(List<int> arrSelection, int iQuestions)
    {
        List<MathQuestion> arrListMathQuestionsCombined = new List<MathQuestion>();

        for (int t = 0; t < arrSelection.Count; t++)
        {
            // Each selected table contributes its full unshuffled range and the combined pool is
            // shuffled once; selection [2, 5] with limit 10 gives a pool of 20.
            arrListMathQuestionsCombined.AddRange(getTimesTable(arrSelection[t], AppSettings.times_divide_upper_limit, false));
        }

        return getCollectionOfSpecificSize(arrListMathQuestionsCombined, iQuestions, true);
    }

    public List<MathQuestion> getRandomDivideTable(List<int> arrSelection, int iQuestions)
    {
        List<MathQuestion> arrListMathQuestionsCombined = new List<MathQuestion>();

        for (int t = 0; t < arrSelection.Count; t++)
        {
            arrListMathQuestionsCombined.AddRange(getDivideTable(arrSelection[t], AppSettings.times_divide_upper_limit, false));
        }

        return getCollectionOfSpecificSize(arrListMathQuestionsCombined, iQuestions, true);
    }

    public List<MathQuestion> getPlus(int iMin, int iMax, int iQuestions)
    {
        List<MathQuestion> arrListPlus = new List<MathQuestion>();

        List<string> arrListDuplicateCheck = new List<string>();

        int count = 0;
        int dups = 0;

        // The loop also ends after 100 repeated draws in total, so a narrow range can return fewer
        // than iQuestions: with iMin 0 and iMax 1 only the pairs (0,0), (0,1) and (1,1) exist, so
        // at most 3 come back.
        while ((count < iQuestions) && (dups < 100))
        {
            // k is the sum and n the first addend drawn from 0..k, so both addends are
            // non-negative and the sum lies in iMin..iMax.
            int k = m_random.Next(iMin, iMax + 1);
            int n = m_random.Next((k + 1));
            int summand = k - n;
            string keyCheck = n.ToString() + "," + k.ToString();
            if (!arrListDuplicateCheck.Contains(keyCheck))
            {
                arrListDuplicateCheck.Add(keyCheck);
                arrListPlus.Add(new MathQuestion(n.ToString(), summand.ToString(), "+", k.ToString()));
                count++;
            }
            else
            {
                dups++;
            }
        }

        return arrListPlus;
    }

    public List<MathQuestion> getMinus(int iMin, int iMax, int iQuestions)
    {
        List<MathQuestion> arrListMinus = new List<MathQuestion>();

        List<string> arrListDuplicateCheck = new List<string>();

        int count = 0;
        int dups = 0;

        while ((count < iQuestions) && (dups < 100))
        {
            int k = m_random.Next(iMin, iMax + 1);
            int n = m_random.Next((k + 1));
            int summand = k - n;
            string keyCheck = k.ToString() + "," + n.ToString();
            if (!arrListDuplicateCheck.Contains(keyCheck))
            {
                arrListDuplicateCheck.Add(keyCheck);
                // The question reads k − n = k−n, for example 7 − 3 = 4, so the result is never
                // negative.
                arrListMinus.Add(new MathQuestion(k.ToString(), n.ToString(), "-", summand.ToString()));
                count++;
            }
            else
            {
                dups++;
            }
        }

        return arrListMinus;

    }

    private List<MathQuestion> getPlusMinusMixed(int iMin, int iMax, int iQuestions)
    {
        List<MathQuestion> arrListPlusMinus;
        // Plus gets the rounded-down half, so 7 questions split into 3 plus and 4 minus; Shuffle
        // then uses its own time-seeded generator, not m_random.
        int iQuestionsPlus = iQuestions / 2;
        int iQuestionsMinus = iQuestions - iQuestionsPlus;

        arrListPlusMinus = getPlus(iMin, iMax, iQuestionsPlus);
        arrListPlusMinus.AddRange(getMinus(iMin, iMax, iQuestionsMinus));

        arrListPlusMinus.Shuffle();

        return arrListPlusMinus;
    }

}
