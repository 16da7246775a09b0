/*
 * Shows and toggles the mark flag on the item Question is currently asking, found through its
 * RandomNumber. OnEnable matches the label to the stored flag; MarkFunction flips the flag,
 * updates the label and writes the whole database back to ItemData.json so the mark is kept on
 * disk.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MarkInGame : MonoBehaviour
{
    public ItemDB itemDB;
    public Question sQuestion;
    public Text MarkText;

    private void OnEnable()
    {
        if (itemDB.ItemDatalist[sQuestion.RandomNumber].isMark) //题目是mark
        {
            MarkText.text = "Mark";
        }else //题目不是mark
        {
            MarkText.text = "";
        }
    }

    public void MarkFunction()//Mark或移除Mark
    {
        Debug.Log(sQuestion.RandomNumber + 1);
        itemDB.ItemDatalist[sQuestion.RandomNumber].isMark = !itemDB.ItemDatalist[sQuestion.RandomNumber].isMark;

        Debug.Log(itemDB.ItemDatalist[sQuestion.RandomNumber].isMark);

        if (itemDB.ItemDatalist[sQuestion.RandomNumber].isMark) 
        {
            MarkText.text = "Mark";
        }
        else 
        {
            MarkText.text = "";
        }

        string json = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json);
    }

}
