/*
 * Runs one quiz round: it asks items drawn through Draw, checks the typed answers, keeps per-item
 * and overall tallies, and ends the round on the end-game panel. State holds the cycle: it is 1
 * while the timer runs and input is open, and 2 after an answer until Space moves on. GameMode 1
 * is the counted challenge, where item and total tallies grow and the round ends after the
 * slider's count; other modes are practice with only practice counters. LanguageMode 1 shows the
 * English word and expects a Chinese answer, and otherwise the reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Question : MonoBehaviour
{
    public ItemDB itemDB;
    public StudyLogData studyLogData;
    public Draw sDraw;

    public Text QuestionText;
    public InputField AnswerInputfield;
    public GameObject inGame;
    public GameObject EndingGame;
    public Text TimerText;
    public Text NumberOfQuestionText;
    public Text TrueAnswer;
    public GameObject[] isTureSign;
    public Transform father;
    public QuestionReader textReader;
    public EndGameSettlement endGameSettlement;
    public StatisticalDataSp statisticalDataSp;
    public StatisticalData statisticalData;
    public ModeChang GameMode;
    public ModeChang LanguageMode;
    public Slider numberOfWords;

    public GameObject MarkButtom;
    public GameObject PressSpaceToNext;

    /// <summary>
    /// NumberOfQuestion starts at 1 and is the number of the question on screen;
    /// MaxNumberOfQuestion is the number of the round's last question.
    /// </summary>
    int NumberOfQuestion;
    int MaxNumberOfQuestion;

    /// <summary>
    /// Timer keeps running across questions but only while State is 1, so at the end it holds the
    /// total answering time without the pauses spent in state 2.
    /// </summary>
    float Timer;//計時器
    float ComboTimer;//Combo計時器

    public int State;
    /// <summary>
    /// RandomNumber is the ItemDatalist index of the current question; the mark panel reads it too.
    /// </summary>
    public int RandomNumber;
    int i;
    int Combo;//目前連續答對數

    void OnEnable()
    {
        // Every enable starts a fresh round: the tallies are cleared, the combo is reset and the
        // draw pool is rebuilt from the current answer counts before the first question is drawn.
        endGameSettlement.SettlementClear();
        Combo = 0;
        sDraw.LoadingRandomBox();
        NumberOfQuestion = 1;
        if (GameMode.Mode == 1)//闖關模式
        {
            // Each slider step is five questions, so a slider value of 4 gives a 20-question
            // round.
            MaxNumberOfQuestion = (int)(numberOfWords.value*5);
            NumberOfQuestionText.text = NumberOfQuestion.ToString("0") + "/" + MaxNumberOfQuestion.ToString("0");//顯示NumberOfQuestionText
        }else
        {
            MaxNumberOfQuestion = 9999999;
            NumberOfQuestionText.text = NumberOfQuestion.ToString("0");
        }
        SetQuestion();
        Timer = 0;//計時器歸零
        State = 1;//先在設題
        AnswerInputfield.readOnly = false;
        AnswerInputfield.ActivateInputField();
        AnswerInputfield.text = "";
        MarkButtom.SetActive(false);
    }

    public void SetQuestion()//出題
    {
        TrueAnswer.text = "";//清掉題目上顯示的答案

        if (this.LanguageMode.Mode == 1)//中文=1
        {
            RandomNumber = sDraw.DrawFunction();//抽到的數字的索引放在 RandomNumber
            QuestionText.text = itemDB.ItemDatalist[RandomNumber].EnglishWord;//顯示英文題目
        }
        else
        {
            RandomNumber = sDraw.DrawFunction();//抽到的數字的索引放在 RandomNumber
            QuestionText.text = itemDB.ItemDatalist[RandomNumber].ChineseWord[0];//顯示中文題目

            // ChineseWord holds up to three meanings, with empty strings in unused slots. They are
            // appended only in order, so a third meaning is skipped when the second is empty.
            if (itemDB.ItemDatalist[RandomNumber].ChineseWord[1] != "")
            {
                QuestionText.text = QuestionText.text + " " + itemDB.ItemDatalist[RandomNumber].ChineseWord[1];

                if (itemDB.ItemDatalist[RandomNumber].ChineseWord[2] != "")
                {
                    QuestionText.text = QuestionText.text + " " + itemDB.ItemDatalist[RandomNumber].ChineseWord[2];
                }
            }
        }

        textReader.VoiceFunction(itemDB.ItemDatalist[RandomNumber].EnglishWord);//讀資料庫裡的英文
    }

    public void AnswerInput()//作答
    {
        // Guarding on State means a second submit of the same answer does nothing until Update
        // moves on to the next question.
        if (State == 1)//作答中才判斷答對或答錯
        {
            //防止Update()裡面抓Enter，發生重複AnswerInput()
            AnswerInputfield.readOnly = true;
            AnswerInputfield.DeactivateInputField();
            PressSpaceToNext.SetActive(true);
            MarkButtom.SetActive(true);

            State = 2;//停止計時器，開啟顯示文字

        if (this.LanguageMode.Mode == 1)//中文
        {
            // Any of the three Chinese meanings is accepted; the empty-string checks stop an empty
            // answer from matching an unused slot.
            if((AnswerInputfield.text == itemDB.ItemDatalist[RandomNumber].ChineseWord[0] && itemDB.ItemDatalist[RandomNumber].ChineseWord[0] != "") || (AnswerInputfield.text == itemDB.ItemDatalist[RandomNumber].ChineseWord[1] && itemDB.ItemDatalist[RandomNumber].ChineseWord[1] != "") || (AnswerInputfield.text == itemDB.ItemDatalist[RandomNumber].ChineseWord[2] && itemDB.ItemDatalist[RandomNumber].ChineseWord[2] != "")) //答對
                {
                    AnswerIsTrue();
                }
                else//答錯
                {
                    AnswerIsFalse();
                }
            }
            else if (this.LanguageMode.Mode == 2)//英文
            {
            if (AnswerInputfield.text == itemDB.ItemDatalist[RandomNumber].EnglishWord)//答對
                {
                    AnswerIsTrue();
                }
                else//答錯
                {
                    AnswerIsFalse();
                }       
            }
        }
    }

    void AnswerIsTrue()
    {
        Instantiate(isTureSign[0], father);
        endGameSettlement.TrueAnswer += 1;
        // Combo counts consecutive right answers and HighestCombo keeps the round's longest run;
        // for right, right, wrong, right it ends at 2.
        Combo++;//最高Combo為本回合最長的連續答對
        if (Combo > endGameSettlement.HighestCombo)
        {
            endGameSettlement.HighestCombo = Combo;
        }
        if (LanguageMode.Mode == 1)//中文
        {
            // Only challenge mode raises the item's TrueAnsChi, which feeds the weighting in Draw;
            // practice only adds to the practice total.
            if (GameMode.Mode == 1)
            {
                statisticalDataSp.TotalTrueAnswerChi++;
                itemDB.ItemDatalist[RandomNumber].TrueAnsChi++;
            }
            else
            {
                statisticalDataSp.PractiseQuestionOfNumberChi++;
            }

            LogDataAdd();

            // After a right Chinese answer, the label lists the other meanings and leaves out the
            // one that was typed.
            for (i = 0; i < 3; i++)
            {
                if ((itemDB.ItemDatalist[RandomNumber].ChineseWord[i] != AnswerInputfield.text) && (itemDB.ItemDatalist[RandomNumber].ChineseWord[i] != ""))
                {
                    if (TrueAnswer.text != "")
                    {
                        TrueAnswer.text = TrueAnswer.text + " ";
                    }
                    TrueAnswer.text = TrueAnswer.text + itemDB.ItemDatalist[RandomNumber].ChineseWord[i];
                }
            }
        }
        else
        {
            if (GameMode.Mode == 1)
            {
                statisticalDataSp.TotalTrueAnswerEng++;
                itemDB.ItemDatalist[RandomNumber].TrueAnsEng++;
            }
            else
            {
                statisticalDataSp.PractiseQuestionOfNumberEng++;
            }

            LogDataAdd();
        }
        // Both stores are written after every answer, so the tallies are on disk after each one.
        statisticalData.SaveData();
        SaveDataBase();
    }

    void AnswerIsFalse()
    {
        Instantiate(isTureSign[1], father);
        endGameSettlement.FalseAnswer += 1;
        Combo = 0;
        if (LanguageMode.Mode == 1)//中文
        {
            if (GameMode.Mode == 1)
            {
                statisticalDataSp.TotalFalseAnswerChi++;
                // A wrong challenge answer raises FalseAnsChi, which adds a copy of this index to
                // the draw pool the next time the pool is loaded, as long as false answers exceed
                // true ones.
                itemDB.ItemDatalist[RandomNumber].FalseAnsChi++;
            }
            else
            {
                statisticalDataSp.PractiseQuestionOfNumberChi++;
            }

            LogDataAdd();

            for (i = 0;i<3;i++)
            {
                if (itemDB.ItemDatalist[RandomNumber].ChineseWord[i] != "")
                {
                    if (TrueAnswer.text != "")
                    {
                        TrueAnswer.text = TrueAnswer.text + " ";
                    }
                    TrueAnswer.text = TrueAnswer.text + itemDB.ItemDatalist[RandomNumber].ChineseWord[i];
                }
            }
        }
        else
        {
            if (GameMode.Mode == 1)
            {
                statisticalDataSp.TotalFalseAnswerEng++;
                itemDB.ItemDatalist[RandomNumber].FalseAnsEng++;
            }
            else
            {
                statisticalDataSp.PractiseQuestionOfNumberEng++;
            }

            LogDataAdd();

            TrueAnswer.text =  itemDB.ItemDatalist[RandomNumber].EnglishWord;
        }
        statisticalData.SaveData();
        SaveDataBase();
    }

    void LogDataAdd()
    {
        // Both counters go to the last log entry, so the log must hold at least one entry. The
        // totals are recomputed from the overall statistics rather than incremented.
        if (GameMode.Mode == 1)
        {
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].DailyNumberOfChallenge++;//今日挑戰次數增加
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfChallenge = statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi + statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng;//總挑戰次數增加
        }
        else
        {
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].DailyNumberOfPractise++;//今日練習次數增加
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfPractise = statisticalDataSp.PractiseQuestionOfNumberChi + statisticalDataSp.PractiseQuestionOfNumberEng;//總練習次數增加
        }
    }

    void Update()
    {
        if (State == 1)//State1的時候計時
        {
            Timer += Time.deltaTime;
            TimerText.text = Timer.ToString("0.00");//玩家可以看到的計時只到小數點後兩位
        }
        else//作答後，按空白鍵進入下一題
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                PressSpaceToNext.SetActive(false);
                MarkButtom.SetActive(false);

                // When the question just answered was the last one, the round ends: the end panel
                // gets the question count and the total timer, and Count builds its labels. State
                // stays 2 on this path.
                if (NumberOfQuestion == MaxNumberOfQuestion)//作答題數 到上限
                {
                    //題數標籤
                    EndingGame.SetActive(true);
                    inGame.SetActive(false);

                    //數據結算面板
                    endGameSettlement.QuestionOfNumber = MaxNumberOfQuestion ;
                    endGameSettlement.SpendTime = Timer;
                    endGameSettlement.Count();
                }
                else//進入下一題
                {
                    State = 1;
                    AnswerInputfield.readOnly = false;
                    AnswerInputfield.ActivateInputField();
                    AnswerInputfield.text = "";
                    SetQuestion();
                }
                // The counter advances on both paths, and the label is redrawn to match the new
                // number.
                NumberOfQuestion++;
                if (GameMode.Mode == 1)
                {
                    NumberOfQuestionText.text = NumberOfQuestion.ToString("0") + "/" + MaxNumberOfQuestion.ToString("0");//顯示NumberOfQuestionText
                }
                else
                {
                    NumberOfQuestionText.text = NumberOfQuestion.ToString("0");//顯示NumberOfQuestionText
                }
            }
        }
    }

    /// <summary>
    /// Serialises the whole item database to ItemData.json and replaces the file each time.
    /// </summary>
    void SaveDataBase()//儲存資料
    {
        string json = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json);
    }
}
