/*
 * Runs once at startup and overwrites the shared ItemDB and StudyLogData objects with the contents
 * of ItemData.json and studyLogData.json. It empties the word and log index lists and makes sure
 * the last log entry is for today. If the log is empty or its last entry has another date, it
 * appends an entry stamped with today's date, the current word count and totals from
 * StatisticalDataSp, then saves the log. Finally it updates the word-count slider and destroys its
 * own GameObject.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;

public class FirstLoadingData : MonoBehaviour {
    public StudyLogData       studyLogData;
    public List               loglist;
    public List               list;
    public ItemDB             itemDB;
    public StatisticalDataSp  statisticalDataSp;
    public NumberOfWords      sNumberOfWords;
    void Start() {
        // File.ReadAllText throws when a file is missing, so both JSON files must already exist
        // under the data path.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.dataPath + "/ItemData.json"), itemDB);
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.dataPath + "/studyLogData.json"), studyLogData);
        list.TargetItemList.Clear();
        list.ActiveItemList.Clear();
        loglist.ActiveItemList.Clear();

        // Day, month and year are compared separately, so any change of date starts a new entry,
        // including the same day number in another month.
        if( studyLogData.LogDatalist.Count == 0 ||
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Day  != DateTime.Now.Day    ||
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Month!= DateTime.Now.Month  ||
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Year != DateTime.Now.Year) {

            studyLogData.LogDatalist.Add(new StudyLogData.LogData());
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Year  = DateTime.Now.Year;
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Month = DateTime.Now.Month;
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].Day   = DateTime.Now.Day;
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].WordOfNumber = itemDB.ItemDatalist.Count; 
            // The challenge total sums correct and wrong answers in both directions; the practice
            // total sums the practice counts of both directions.
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfChallenge 
                                    = statisticalDataSp.TotalTrueAnswerChi + statisticalDataSp.TotalFalseAnswerChi + statisticalDataSp.TotalTrueAnswerEng + statisticalDataSp.TotalFalseAnswerEng;
            studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].NumberOfPractise
                                    =  statisticalDataSp.PractiseQuestionOfNumberChi + statisticalDataSp.PractiseQuestionOfNumberEng;

            string json = JsonUtility.ToJson(studyLogData);
            File.WriteAllText(Application.dataPath + "/studyLogData.json", json);
        }
        sNumberOfWords.SetSlider();

        Destroy(this.gameObject);
    }
}
