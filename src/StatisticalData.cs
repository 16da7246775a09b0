/*
 * Loads, shows and saves the overall statistics in statisticalDataSp, and keeps a running
 * play-time total. Awake reads statisticalDataSp.json and seeds the local time fields from it.
 * Update adds each frame's time, formats it as hours and minutes, and rewrites the file only when
 * the minute label changes. OpenStatisticalData fills the label array from the totals, SaveData
 * writes both the statistics and the study log, and ClearData zeroes the statistics and restarts
 * the log with one entry for today.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class StatisticalData : MonoBehaviour
{
    public ItemDB itemDB;
    public StatisticalDataSp statisticalDataSp;
    public StudyLogData studyLogData;
    public List loglist;//介面格子
    public Text[] text;

    /// <summary>
    /// TotalRunningTimeS is the seconds of play and TotalRunningTimeH its hour-minute label;
    /// lastTotalRunningTimeH is the label last written, used to save once per minute rather than
    /// every frame.
    /// </summary>
    public float TotalRunningTimeS;
    public string TotalRunningTimeH;
    string lastTotalRunningTimeH;


    void Awake()
    {
        // Awake runs before any Start in the loaded scene, so these totals are in place before
        // Start methods elsewhere run.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.dataPath + "/statisticalDataSp.json"), statisticalDataSp);
        TotalRunningTimeS = statisticalDataSp.TotalRunningTimeS;
        TotalRunningTimeH = statisticalDataSp.TotalRunningTimeH;
        // Seeding the last label with the loaded one keeps Update from saving on the first frame
        // unless the minute has already changed.
        lastTotalRunningTimeH = TotalRunningTimeH;
    }

    public void OpenStatisticalData()
    {
        text[0].text = "遊戲時數:" + TotalRunningTimeH;
        text[1].text = "單字庫題數:" + itemDB.ItemDatalist.Count.ToString();

        text[3].text = "統計積分:" + statisticalDataSp.Point.ToString();

        //--------------中文----------

        //總答題數
        text[4].text = "總答題數:" + (statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi).ToString();

        //答對題數
        text[5].text = "答對題數:" + statisticalDataSp.TotalTrueAnswerChi.ToString();

        //答錯題數
        text[6].text = "答錯題數:" + statisticalDataSp.TotalFalseAnswerChi.ToString();

        //答對率
        if ((statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi) == 0)
        {
            // With no Chinese answers yet, the rate shows dashes instead of dividing by zero.
            text[7].text = "答對率: ---%";
        }
        else
        {
            // The float cast keeps a fractional rate; 3 right and 1 wrong give 75.00%.
            text[7].text = "答對率:" + (((float)statisticalDataSp.TotalTrueAnswerChi / (statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi)) * 100).ToString("0.00") + "%";
        }

       
        //--------------------------------

        //--------------英文----------

        //總答題數
        text[8].text = "總答題數:" + (statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng).ToString();

        //答對題數
        text[9].text = "答對題數:" + statisticalDataSp.TotalTrueAnswerEng.ToString();

        //答錯題數
        text[10].text = "答錯題數:" + statisticalDataSp.TotalFalseAnswerEng.ToString();

        //取得對答題率
        if ((statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng) == 0)
        {
            text[11].text = "答對率:---%";
        }
        else
        {
            text[11].text = "答對率:" + (((float)statisticalDataSp.TotalTrueAnswerEng / (statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng)) * 100).ToString("0.00") + "%";
        }

        // Practice counts are shown only as totals, since practice answers are not split into
        // right and wrong.
        text[12].text = "總答題數:" + statisticalDataSp.PractiseQuestionOfNumberChi.ToString();
        text[13].text = "總答題數:" + statisticalDataSp.PractiseQuestionOfNumberEng.ToString();

    }

    void Update()
    {
        TotalRunningTimeS = TotalRunningTimeS + Time.deltaTime;

        // Whole hours come first, then the remaining minutes padded to two digits: 3725 seconds
        // gives 1h02m.
        TotalRunningTimeH = ((int)TotalRunningTimeS / 3600).ToString() + "h" + ((int)TotalRunningTimeS % 3600 / 60).ToString("00") + "m";

        // The shared statistics object is updated every frame, so any SaveData call also writes
        // the current play time.
        statisticalDataSp.TotalRunningTimeS = TotalRunningTimeS;
        statisticalDataSp.TotalRunningTimeH = TotalRunningTimeH;

        // The file is rewritten only when the label changes, which is about once a minute.
        if (lastTotalRunningTimeH != TotalRunningTimeH)
        {
            lastTotalRunningTimeH = TotalRunningTimeH;
            text[0].text = "遊戲時數:" + TotalRunningTimeH;

            string json = JsonUtility.ToJson(statisticalDataSp);
            File.WriteAllText(Application.dataPath + "/statisticalDataSp.json", json);
            Debug.Log("save");
        }
    }

    public void ClearData()
    {
        TotalRunningTimeS = 0;
        statisticalDataSp.TotalRunningTimeS = 0;
        statisticalDataSp.TotalRunningTimeH = "0h0m";
        statisticalDataSp.TotalTrueAnswerChi = 0;
        statisticalDataSp.TotalFalseAnswerChi = 0;
        statisticalDataSp.TotalTrueAnswerEng = 0;
        statisticalDataSp.TotalFalseAnswerEng = 0;
        statisticalDataSp.PractiseQuestionOfNumberChi = 0;
        statisticalDataSp.PractiseQuestionOfNumberEng = 0;
        statisticalDataSp.Point = 0;
        OpenStatisticalData();
        string json = JsonUtility.ToJson(statisticalDataSp);
        File.WriteAllText(Application.dataPath + "/statisticalDataSp.json", json);
        Debug.Log("save");

        //清log
        studyLogData.LogDatalist.Clear();
        // The log restarts with a single entry for today, because answer logging always writes to
        // the last entry and needs one to exist.
        studyLogData.LogDatalist.Add(new StudyLogData.LogData());

        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Year = System.DateTime.Now.Year;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Month = System.DateTime.Now.Month;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Day = System.DateTime.Now.Day;
        // The totals were just zeroed, so the challenge and practice counts here are zero; the
        // word count is the current database size.
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].WordOfNumber = itemDB.ItemDatalist.Count;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfChallenge = statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi + statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfPractise = statisticalDataSp.PractiseQuestionOfNumberChi + statisticalDataSp.PractiseQuestionOfNumberEng;

        string json2 = JsonUtility.ToJson(studyLogData);
        File.WriteAllText(Application.dataPath + "/studyLogData.json", json2);
    }

    public void SaveData()//存檔
    {
        string json = JsonUtility.ToJson(statisticalDataSp);
        File.WriteAllText(Application.dataPath + "/statisticalDataSp.json", json);
        Debug.Log("save");

        string json2 = JsonUtility.ToJson(studyLogData);
        File.WriteAllText(Application.dataPath + "/studyLogData.json", json2);
    }

}
