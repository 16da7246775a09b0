/*
 * Shows the word list one page at a time. TargetItemList holds the database indices in the current
 * view, and ActiveItemList holds those that have a row object on the current page. SetActiveItem
 * tears down the current rows, saving any still in edit mode, and builds the rows for page p;
 * ClearActiveItem only does the tear-down. SetText recomputes MaxPage and refreshes the page and
 * count labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class PageManager : MonoBehaviour {
    public ItemDB       itemDB;
    public List         list;
    public GameObject   item;
    public Transform    ContentTransform;
    public Scrollbar    scrollbar;

    public int          Page;
    public int          MaxPage;
    public int          MaxItem;
    public Text         PageText;
    public Text         NumberOfItemText;
    private int             i;
    private GameObject      itemPrefab;

    public void SetActiveItem(int p){
     
        //刪除以前物件
        for( i = 0; i < list.ActiveItemList.Count; i++ ){
            // A row in edit mode is saved through ChangEditMod before it is destroyed, so unsaved
            // input reaches the database and the file.
            if ( ContentTransform.GetChild(i).gameObject.GetComponent<EditWords>().isEditing == true ) {
                ContentTransform.GetChild(i).gameObject.GetComponent<EditWords>().ChangEditMod();
            }
            // Rows are found by child position, so the first ActiveItemList.Count children must be
            // the current rows. Destroy takes effect at the end of the frame, so GetChild(i) still
            // finds every row during this loop.
            Destroy(ContentTransform.GetChild(i).gameObject);
        }
        
        //清空數組        
        list.ActiveItemList.Clear();
        
        //執行單一page的實例化
        for( i = 0; i < MaxItem && i < list.TargetItemList.Count - (p - 1) * MaxItem; i++) { 
            itemPrefab = Instantiate(item, ContentTransform);
            itemPrefab.GetComponent<ItemLoading>().Number = list.TargetItemList[(p - 1) * MaxItem + i];
            list.ActiveItemList.Add(list.TargetItemList[(p - 1) * MaxItem + i]);
        }
        SetText(p);
    }

    public void ClearActiveItem(){
     
        //刪除以前物件
        for( i = 0; i < list.ActiveItemList.Count; i++ ){
            if ( ContentTransform.GetChild(i).gameObject.GetComponent<EditWords>().isEditing == true ) {
                Debug.Log("save");
                ContentTransform.GetChild(i).gameObject.GetComponent<EditWords>().ChangEditMod();
            }
            Destroy(ContentTransform.GetChild(i).gameObject);
        }
        
        //清空數組        
        list.ActiveItemList.Clear();        
    }

    public void NextPage(){
        // With a single page there is nothing to switch to, so the rows and scroll position stay
        // as they are.
        if( MaxPage != 1 ){
            scrollbar.value = 1;
            Page++;
            if( Page > MaxPage ){
                Page = 1;
            }
            SetActiveItem(Page); 
        }
    }

    public void PreviousPage(){       
        if( MaxPage != 1 ){
            scrollbar.value = 1;
            Page--;
            if( Page < 1 ){
                Page = MaxPage;
            }
            SetActiveItem(Page);  
        }
    }

    //page == 0 保持頁數
    public void SetText( int p ){
        if( p != 0 ) {
            Page = p;
            // MaxPage is the ceiling of targets / MaxItem but never below 1. With MaxItem 10, 0
            // targets gives 1 + (-1) / 10 = 1, 20 targets gives 2 and 21 targets gives 3.
            MaxPage = 1 + ( list.TargetItemList.Count - 1 ) / MaxItem;
            PageText.text = Page.ToString("0") + "/" + MaxPage.ToString("0");
            NumberOfItemText.text = "單字數量:" + (itemDB.ItemDatalist.Count).ToString() + "/目標單字:" + (list.TargetItemList.Count).ToString("0");
            return;
        }
        MaxPage = 1 + ( list.TargetItemList.Count - 1 ) / MaxItem;
        PageText.text = Page.ToString("0") + "/" + MaxPage.ToString("0");
        NumberOfItemText.text = "單字數量:" + (itemDB.ItemDatalist.Count).ToString() + "/目標單字:" + (list.TargetItemList.Count).ToString("0");
    }
}
