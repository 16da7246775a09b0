/*
 * Asset that holds a list of dated study log records, each with a year, month and day, word,
 * challenge and practice counts, and Daily-prefixed versions of those counts.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StudyLogData", menuName = "creat/StudyLogData")]
public class StudyLogData : ScriptableObject
{
    [System.Serializable]
    public class LogData {
        public int Year;
        public int Month;
        public int Day;
        public int WordOfNumber;
        public int NumberOfChallenge;
        public int NumberOfPractise;
        public int DailyWordOfNumber;
        public int DailyNumberOfChallenge;
        public int DailyNumberOfPractise;

    }

    public List<LogData> LogDatalist;
}
