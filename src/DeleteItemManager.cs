/*
 * Removes one word record by its database index and shifts everything that refers to later indices
 * down by one: stored record numbers, the target and active index lists, and the on-screen rows.
 * If the current page drops one row short and later pages exist, it instantiates the next page's
 * first item to refill it. It may then drop the last page, saves ItemData.json, decrements today's
 * word count in the latest log entry, and saves studyLogData.json.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class DeleteItemManager : MonoBehaviour {
    public ItemDB           itemDB;
    public List             list;
    public StudyLogData     studyLogData;
    public GameObject       item;
    private GameObject      itemPrefab;
    public PageManager      pageManager;
    public Transform        ContentTransform;
    public Text             NumberOfItemText;
    private int i;
    private int targetIndex;
    public void Delete(int Number){
        // Finds the deleted index's position in the target list before anything is removed;
        // findIndex returns -1 when the index is absent.
        targetIndex = findIndex(Number, list.TargetItemList);
        
        itemDB.ItemDatalist.RemoveAt(Number);
        // List.Remove removes by value rather than by position, which matches because each index
        // appears once.
        list.TargetItemList.Remove(Number);
        list.ActiveItemList.Remove(Number);
        NumberOfItemText.text = "單字數量:" + (itemDB.ItemDatalist.Count).ToString() + "/目標單字:" + (list.TargetItemList.Count).ToString("0");

        // RemoveAt moved the later records down one slot, so their stored Number is decremented to
        // match. For example, deleting record 2 out of records 0..4 makes old records 3 and 4
        // carry 2 and 3.
        for( i = Number; i < itemDB.ItemDatalist.Count; i++ ){
            itemDB.ItemDatalist[i].Number --;
        }

        // Walks the row objects after the deleted one on this page, converting the target position
        // into a position within the page. The deleted row is still a child here, because Destroy
        // only takes effect at the end of the frame. That is why the loop starts one past its
        // position and runs to Count + 1. Each row's Number and its displayed ordinal (Number + 1)
        // go down by one.
        for( i = targetIndex + 1 - (pageManager.Page - 1) * pageManager.MaxItem; i < list.ActiveItemList.Count + 1 ; i++ ){
            Debug.Log(i);
            ContentTransform.GetChild(i) . GetComponent<ItemLoading>().Number --;
            ContentTransform.GetChild(i) . GetComponent<EditWords>().Number --;
            ContentTransform.GetChild(i) . GetChild(0) . GetComponent<Text>().text = ((ContentTransform.GetChild(i) . GetComponent<ItemLoading>().Number + 1).ToString("0"));
        }
 
        // Target entries from the deleted position onward pointed past the removed record, so each
        // one is reduced by one; entries before it are left unchanged.
        for( i = targetIndex; i < list.TargetItemList.Count; i++ ){
            list.TargetItemList[i] = list.TargetItemList[i] - 1;
        }

        for( i = targetIndex - (pageManager.Page - 1) * pageManager.MaxItem; i < list.ActiveItemList.Count; i++ ){
            list.ActiveItemList[i] = list.ActiveItemList[i] - 1;
        }

        // A page that was full now has MaxItem - 1 rows. If a later page exists, the entry at
        // target position Page * MaxItem - 1 is pulled onto this page; after the removal, that
        // position is the next page's first item. Example: MaxItem 10 on page 1 takes position 9.
        if( list.ActiveItemList.Count == pageManager.MaxItem - 1 && pageManager.Page < pageManager.MaxPage ){
            Debug.Log("補");
            itemPrefab = Instantiate(item, ContentTransform);
            itemPrefab.GetComponent<ItemLoading>().Number = list.TargetItemList[(pageManager.Page) * pageManager.MaxItem - 1];
            list.ActiveItemList.Add(list.TargetItemList[(pageManager.Page) * pageManager.MaxItem - 1]);
        }

        // When the target count falls to a multiple of MaxItem, the last page is empty and MaxPage
        // shrinks; for example, 20 targets with MaxItem 10 leave two pages. A viewer on the
        // removed page is moved to the new last page, and its rows are rebuilt.
        if( list.TargetItemList.Count % pageManager.MaxItem == 0 && pageManager.MaxPage > 1) {
            Debug.Log("page--");
            pageManager.MaxPage--;
            if( pageManager.Page > pageManager.MaxPage) {
                pageManager.Page = pageManager.MaxPage;
                pageManager.SetActiveItem(pageManager.Page);
            }
            pageManager.SetText(pageManager.Page);
        } 

        string json = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json);
        
        //在日誌中的每日單字數量減少，並記錄單字數量
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].DailyWordOfNumber --;
        studyLogData.LogDatalist[studyLogData.LogDatalist.Count - 1].WordOfNumber = itemDB.ItemDatalist.Count;
        //寫回日誌
        string json2 = JsonUtility.ToJson(studyLogData);
        File.WriteAllText(Application.dataPath + "/studyLogData.json", json2);      
    }

    /// <summary>
    /// Linear search that returns the first position holding content, or -1 if there is none.
    /// </summary>
    int findIndex(int content ,List<int> list) {
        for( int i = 0; i < list.Count; i++) {
            if( list[i] == content ) {
                Debug.Log(i);
                return i;
            }
        }
        return -1;
    }
}
