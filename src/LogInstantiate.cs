/*
 * Fills one study-log row from the LogDatalist entry at index Number. It shows the date, then
 * three lines that each give a running total with that day's change in brackets. The creator must
 * set Number before Start, as LogInstantiaterManager does.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogInstantiate : MonoBehaviour {
    public int Number = 0;
    public StudyLogData studyLogData;
    public Text[] Words;

    void Start() {
        Words[0].text = studyLogData.LogDatalist[Number].Year.ToString()  + "/"
                      + studyLogData.LogDatalist[Number].Month.ToString() + "/"
                      + studyLogData.LogDatalist[Number].Day.ToString();
        
        Words[1].text = "單字數量: " + studyLogData.LogDatalist[Number].WordOfNumber.ToString() + PlusOrMinus()
                    + studyLogData.LogDatalist[Number].DailyWordOfNumber.ToString() + ")";

        Words[2].text = "挑戰模式題數: " + studyLogData.LogDatalist[Number].NumberOfChallenge.ToString()
                    + " (+" + studyLogData.LogDatalist[Number].DailyNumberOfChallenge.ToString() + ")";

        Words[3].text = "練習模式題數: " + studyLogData.LogDatalist[Number].NumberOfPractise.ToString()
                    + " (+" + studyLogData.LogDatalist[Number].DailyNumberOfPractise.ToString() + ")";
    }

    /// <summary>
    /// Picks the opening bracket for the day's word change. A non-negative value gets an explicit
    /// plus, and a negative number already carries its minus sign: 5 shows " (+5)" and -2 shows "
    /// (-2)".
    /// </summary>
    string PlusOrMinus() {
        if(studyLogData.LogDatalist[Number].DailyWordOfNumber >= 0) {
            return " (+";
        } else {
            return " (";
        }
    }
}
