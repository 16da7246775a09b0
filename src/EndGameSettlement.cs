/*
 * Holds the end-of-round tallies that Question fills in and turns them into seven result labels.
 * Count derives the percentage and the time per question before writing text[0] through text[6];
 * SettlementClear zeroes every field when a round starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameSettlement : MonoBehaviour
{
    public Question sQuestion;

    public Text[] text;

    public int QuestionOfNumber;
    public int TrueAnswer;
    public int FalseAnswer;
    public float CorrectRate;
    public float SpendTime;
    public float AverageTimeOneQuestion;
    public int HighestCombo;

    public void Count()
    {
        // The float cast keeps the division from truncating; 7 right out of 10 gives 70, shown as
        // 70.0%.
        CorrectRate = (float)TrueAnswer / QuestionOfNumber * 100;
        AverageTimeOneQuestion = this.SpendTime / QuestionOfNumber;

        text[0].text = "作答題數 " + QuestionOfNumber.ToString("0");
        text[1].text = "答對題數 " + TrueAnswer.ToString("0");
        text[2].text = "答錯題數 " + FalseAnswer.ToString("0");
        text[3].text = "正確率 " + CorrectRate.ToString("0.0") + "%";
        text[4].text = "總時間 " + SpendTime.ToString("0.00") + "s";
        text[5].text = "一題平均時間 " + AverageTimeOneQuestion.ToString("0.00") + "s";
        text[6].text = "最高Combo " + HighestCombo.ToString("0");
    }

    public void SettlementClear()
    {
        QuestionOfNumber = 0;
        TrueAnswer = 0;
        FalseAnswer = 0;
        CorrectRate = 0;
        SpendTime = 0;
        AverageTimeOneQuestion = 0;
        HighestCombo = 0;
    }

}
