/*
 * Resets the right and wrong answer counts of every item in both languages and writes the database
 * to ItemData.json. With all counts at zero, the next draw pool holds each index exactly once, and
 * marks and words are left unchanged.
 */
using UnityEngine;
using System.IO;

public class clearData : MonoBehaviour
{
    public ItemDB itemDB;

    int i;

    public void clear()
    {
        for (i = 0; i < itemDB.ItemDatalist.Count; i++)
        {
            itemDB.ItemDatalist[i].TrueAnsChi = 0;
            itemDB.ItemDatalist[i].FalseAnsChi = 0;

            itemDB.ItemDatalist[i].TrueAnsEng = 0;
            itemDB.ItemDatalist[i].FalseAnsEng = 0;
        }

        string json = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json);

        Debug.Log("save");
    }
}
