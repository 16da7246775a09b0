/*
 * Asset of cumulative study statistics: running time in seconds and as a string, plus right and
 * wrong answer totals, practice counts and points, kept in Chi and Eng variants.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "StatisticalDataSp", menuName = "creat/StatisticalDataSp")]
public class StatisticalDataSp : ScriptableObject
{

    public float TotalRunningTimeS;
    public string TotalRunningTimeH;
    public int TotalTrueAnswerChi;
    public int TotalFalseAnswerChi;
    public int TotalTrueAnswerEng;
    public int TotalFalseAnswerEng;
    public int PractiseQuestionOfNumberChi;
    public int PractiseQuestionOfNumberEng;
    public int Point;
    

}
