/*
 * On start, overwrites the item database with ItemData.json from the data folder and empties both
 * interface item lists.
 */
using System.IO;//檔案系統
using UnityEngine;

public class LoadingData : MonoBehaviour
{
    public ItemDB itemDB;
    public List list;//介面格子

    void Start()
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.dataPath + "/ItemData.json"), itemDB);
        list.TargetItemList.Clear();
        list.ActiveItemList.Clear();
    }

}
