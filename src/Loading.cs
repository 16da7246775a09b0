/*
 * Rebuilds the word list from the whole database: every record index is appended to the target
 * list. Only the first MaxItem records get row objects and active entries, which makes them the
 * first page. A coroutine spreads the work over frames, RunningTime records per frame, while the
 * searching indicator is shown. If the target list is still empty at the end, the not-found text
 * appears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    public ItemDB       itemDB;
    public List         list;
    public GameObject   item;
    public ItemLoading  itemOfItemLoading;
    public Transform    ContentTransform;
    public PageManager  pageManager;
    public SearchSystem searchSystem;
    public Scrollbar scrollbar;
    private GameObject itemPrefab;
    private int i;
    private int j;
    
    public void loading(){
        searchSystem.NotFoundText.SetActive(false);
        searchSystem.isSearching.SetActive(true);
        scrollbar.value = 1;

        StartCoroutine(Loadingf());
    }
    IEnumerator Loadingf() {
        // The batch count is a ceiling division. With 25 records and RunningTime 10, (25 - 1) / 10
        // + 1 = 3 batches of 10, 10 and 5, and the inner bound stops the last batch at the record
        // count. With 0 records there is one batch that adds nothing, because -1 / 10 truncates to
        // 0.
        for( i = 0; i < (itemDB.ItemDatalist.Count - 1) / searchSystem.RunningTime + 1; i++) {
            for( j = 0; j < (searchSystem.RunningTime) && i * (searchSystem.RunningTime) + j < itemDB.ItemDatalist.Count; j ++ ) {
                loadingItem(i * (searchSystem.RunningTime) + j);
            }
            // Yields one frame per batch, so a large database does not stall a single frame.
            yield return 0;
        }
        if(list.TargetItemList.Count == 0){
            searchSystem.NotFoundText.SetActive(true);
        }
        searchSystem.isSearching.SetActive(false);
    }

    void loadingItem(int i) {
        
        // SetText(1) sets Page to 1 and recomputes MaxPage; the later SetText(0) calls refresh the
        // labels while keeping that page.
        pageManager.SetText(1);
        
        list.TargetItemList.Add(i);
        pageManager.NumberOfItemText.text = "單字數量:" + (itemDB.ItemDatalist.Count).ToString() + "/目標單字:" + (list.TargetItemList.Count).ToString("0");
        // Only the first MaxItem targets get row objects; the rest are reached through later
        // pages.
        if( list.TargetItemList.Count <= pageManager.MaxItem ){
            itemPrefab = Instantiate(item, ContentTransform);
            itemPrefab.GetComponent<ItemLoading>().Number = list.TargetItemList[list.TargetItemList.Count - 1];
            list.ActiveItemList.Add(i);
        }
        if( list.TargetItemList.Count % pageManager.MaxItem == 0 ) {
            pageManager.SetText(0);
        }
        pageManager.SetText(0);
    }
    
}
