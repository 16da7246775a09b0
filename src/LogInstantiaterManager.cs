/*
 * Pages through the study log, showing up to MaxItem entries per page as instantiated rows. Page
 * and MaxPage are kept in step with the size of LogDatalist. Enabling the panel starts at page 1,
 * and NextPage and PreviousPage wrap around between the first and last page. Rows index
 * LogDatalist directly, with loglist.ActiveItemList recording which entries are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogInstantiaterManager : MonoBehaviour {
    public List      loglist;
    public StudyLogData      studyLogData;
    public Transform ContentTransform;
    public GameObject        Logitem;
    public Text              NumberOfItemText;
    public Text              PageText;
    public Scrollbar         scrollbar;
    public int Page;
    public int MaxPage;
    public int MaxItem;
    private GameObject itemPrefab;
    private int i;

    void OnEnable() {
        SetActiveItem(1);
    }

    public void SetActiveItem(int p){
        // Destroys the previous page's rows by child position, relying on one active-list entry
        // per child row.
        for( i = 0; i < loglist.ActiveItemList.Count; i++ ){
            Destroy(ContentTransform.GetChild(i).gameObject);            
        }
        loglist.ActiveItemList.Clear();

        // Page p covers entries from (p - 1) * MaxItem onward, up to MaxItem of them and fewer on
        // the last page. Example: 23 entries with MaxItem 10 puts entries 20 to 22 on page 3.
        for( i = 0;  i < MaxItem
            &&  i < studyLogData.LogDatalist.Count - (p - 1) * MaxItem;
            ++i) {

            itemPrefab = Instantiate(Logitem, ContentTransform);
            itemPrefab.GetComponent<LogInstantiate>().Number = (p - 1) * MaxItem + i;
            loglist.ActiveItemList.Add((p - 1) * MaxItem + i);
        }
        SetText(p);
    }

    public void NextPage(){
        // With only one page there is nothing to switch to, so the scroll position and rows are
        // kept.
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
            // MaxPage is a ceiling division: 23 entries with MaxItem 10 gives 1 + 22 / 10 = 3. An
            // empty log still yields 1, because -1 / 10 truncates to 0.
            MaxPage = 1 + ( studyLogData.LogDatalist.Count - 1 ) / MaxItem;
            PageText.text = Page.ToString("0") + "/" + MaxPage.ToString("0");
            NumberOfItemText.text = "日誌數量:" + studyLogData.LogDatalist.Count.ToString() ;
            return;
        }
        MaxPage = 1 + ( studyLogData.LogDatalist.Count - 1 ) / MaxItem;
        PageText.text = Page.ToString("0") + "/" + MaxPage.ToString("0");
        NumberOfItemText.text = "日誌數量:" + studyLogData.LogDatalist.Count.ToString() ;
    }
}
