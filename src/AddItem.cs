/*
 * Adds a blank word entry to the word database, either through the Ctrl+A shortcut in Update or
 * through a direct call to AddItemFunction. Before it creates the row, it moves the view to the
 * last page, or opens a new page when the last one is full. It appends the record and registers
 * its index in both the target list and the active list. It then updates the latest study-log
 * entry, writes both JSON files under Application.dataPath, and scrolls the list down with a
 * coroutine.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using UnityEngine.UI;

public class AddItem : MonoBehaviour {
    public ItemDB           itemDB;
    public List             list;
    public StudyLogData     studyLogData;
    public GameObject       item;
    private GameObject      itemPrefab;
    public Transform        ContentTransform;
    public Scrollbar        scrollbar;
    public Text             NumberOfItemText;
    public SearchSystem     searchSystem;
    public PageManager      pageManager;
    private float k;
    void Update() {
        if( Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.A) )  {
            AddItemFunction();
        }
    }

    public void AddItemFunction() {
        //若目前位於最大的Page且最大的Page已經到最大數量，就新增一個Page
        if( list.TargetItemList.Count - (pageManager.MaxPage - 1) * pageManager.MaxItem
            == pageManager.MaxItem ) {
            pageManager.MaxPage ++;
            pageManager.ClearActiveItem();
        //若沒有位於最大的Page，就位於最大的頁面
        } else if ( pageManager.Page != pageManager.MaxPage ) {  
            pageManager.Page = pageManager.MaxPage;
            pageManager.SetActiveItem(pageManager.MaxPage);
        }
        
        searchSystem.NotFoundText.SetActive(false);

        //ID生成  
        itemPrefab                       = Instantiate(item, ContentTransform);
        itemPrefab.GetComponent<ItemLoading>().Number = itemDB.ItemDatalist.Count;
        itemDB.ItemDatalist.Add(new ItemDB.ItemData());
        itemPrefab.GetComponent<EditWords>().isEditing    = true;
   
        itemDB.ItemDatalist[itemDB.ItemDatalist.Count - 1].Number           = itemDB.ItemDatalist.Count - 1;
        itemDB.ItemDatalist[itemDB.ItemDatalist.Count - 1].EnglishWord      = "";
        // Indexing ChineseWord[0] right after construction relies on a new ItemData already
        // holding a ChineseWord array.
        itemDB.ItemDatalist[itemDB.ItemDatalist.Count - 1].ChineseWord[0]   = "";
        
        // The new word is the last in the database, also while a search filters the target list.
        list.TargetItemList.Add(itemDB.ItemDatalist.Count - 1);
        list.ActiveItemList.Add(itemDB.ItemDatalist.Count - 1);
        NumberOfItemText.text            = list.ActiveItemList.Count.ToString("0");
        pageManager.SetText              (pageManager.MaxPage);

        //增加日誌數量
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].DailyWordOfNumber ++;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].WordOfNumber = itemDB.ItemDatalist.Count;

        //寫回
        string json = JsonUtility.ToJson(studyLogData);
        File.WriteAllText(Application.dataPath + "/studyLogData.json", json);
        string json2 = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json2);
        
        StartCoroutine(SetScrollbar());
    }

    /// <summary>
    /// Waits one frame so the layout includes the new row, then lowers the scrollbar by 0.05 per
    /// frame until it reaches 0. Starting from 1.0 this takes about 20 frames, and the last step
    /// sets it to exactly 0 in case it did not land there.
    /// </summary>
    IEnumerator SetScrollbar() {
        yield return 0;
        k = 0;
        while(scrollbar.value > 0){
            yield return 0;
            scrollbar.value = scrollbar.value - 0.05f;
        }
        yield return 0;
        if(scrollbar.value != 0) {
            scrollbar.value = 0;
        }
    }
}
