/*
 * Drives the word list screen. UI callbacks pick one of four Check modes from the search text and
 * the mark toggle. Check walks the database in slices of RunningTime entries and yields a frame
 * after each slice. Each matching index goes through loadingItem, which records it in the shared
 * List asset, updates the count label and creates rows for the first page only. The page manager
 * gets SetText(1) before scanning and SetText(0) after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Searches the word database a batch per frame and fills a paged list; a new run stops the one before it,
/// and each Check call clears the previous results before loading.
/// </summary>
public class SearchSystem : MonoBehaviour
{
    public InputField inputField;
    public ItemDB itemDB;
    public List list;
    public GameObject item;
    private GameObject itemPrefab;
    public Transform ContentTransform;
    public PageManager pageManager;
    public GameObject NotFoundText;
    public GameObject isSearching;
    public Scrollbar scrollbar;

    /// <summary>
    /// True while the marked-only filter is on; SetMark and SetNotMark set it, and Search and
    /// ClearSearchBar read it to choose a mode.
    /// </summary>
    public bool MarkAcrive;
    public Transform MarkSignTransform;
    /// <summary>
    /// Entries checked per frame; must be above zero, because the loop bounds divide by it and zero
    /// throws.
    /// </summary>
    public int RunningTime;
    /// <summary>
    /// Loop counters kept as fields; the StopAllCoroutines call before every restart keeps a single
    /// Check using them.
    /// </summary>
    int i;
    int j;
    /// <summary>
    /// With the filter off, empty text does nothing; with it on, empty text still restarts Check in
    /// search mode, where neither pattern matches, so nothing loads and NotFoundText shows.
    /// </summary>
    public void Search(InputField input)
    {
        if(input.text != "" && MarkAcrive == false)
        {
            StopAllCoroutines();
            StartCoroutine(Check(input,true,false));
        }
        else if(MarkAcrive)
        {
            StopAllCoroutines();
            StartCoroutine(Check(input,true,true));
        }
    }

    /// <summary>
    /// Reloads the whole list, or only marked words, once the text is empty; non-empty text is
    /// ignored here.
    /// </summary>
    public void ClearSearchBar(InputField input)
    {
        if(input.text == "" &&MarkAcrive == false)
        {
            StopAllCoroutines();
            StartCoroutine(Check(input,false,false));
        }
        else if((input.text == "" && MarkAcrive))
        {
            StopAllCoroutines();
            StartCoroutine(Check(input,false,true));
        }
    }

    /// <summary>
    /// Clears the shared results and active rows before scanning, so a run stopped midway leaves no
    /// stale entries behind.
    /// </summary>
    IEnumerator Check(InputField inputext,bool isSearch,bool isMark)
    {
        scrollbar.value = 1;
        NotFoundText.SetActive(false);
        isSearching.SetActive(true);
        list.TargetItemList.Clear();
        pageManager.ClearActiveItem();

        if(isSearch == true && isMark == false)
        {
            
            pageManager.SetText(1);

            // IsMatch succeeds if a Latin letter, hyphen or whitespace appears anywhere, so mixed
            // input such as "cat 貓" takes this English branch.
            if(Regex.IsMatch(inputext.text, @"[a-zA-Z-\s]+"))
            {
                
                // The slice count is Count/RunningTime rounded up: 25 entries with RunningTime 10
                // give 24/10+1 = 3 slices of 10, 10 and 5. An empty list gives -1/10+1 = 1 slice
                // that checks nothing.
                for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
                {
                    
                    // The second condition cuts the last slice short at the end of the list.
                    for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                    {
                        // Contains here is an ordinal, case-sensitive match, so "Cat" does not
                        // find "cat".
                        if(itemDB.ItemDatalist[(i*RunningTime) + j].EnglishWord.Contains(inputext.text))
                        {
                            loadingItem((i*RunningTime) + j);  
                        }
                    }
                    
                    // Yielding spreads the scan over frames, and a stop between frames halts it
                    // partway through the list.
                    yield return null;
                }
            }
            else if(Regex.IsMatch(inputext.text, @"[\u4e00-\u9fa5\s]+"))
            {
                
                for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
                {
                    
                    for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                    {
                        // A word matches if any of its three meanings contains the text; each slot
                        // is read, so the array must keep three entries.
                        if(itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[0].Contains(inputext.text) ||itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[1].Contains(inputext.text) ||itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[2].Contains(inputext.text))
                        {
                            loadingItem((i*RunningTime) + j);  
                        }
                    }
                    
                    yield return null;
                }
            }


            
            pageManager.SetText(0);
        }
        else if(isSearch == false && isMark == false)
        {
            
            pageManager.SetText(1);
            // Empty text with the filter off loads every entry in database order.
            for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
            {
                
                for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                {
                    loadingItem((i*RunningTime) + j);
                }
                
                yield return null;
            }
            pageManager.SetText(0);
        }
        else if(isSearch == true && isMark == true)
        {
            
            pageManager.SetText(1);
            if(Regex.IsMatch(inputext.text, @"[a-zA-Z-\s]+"))
            {
                for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
                {
                    
                    for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                    {
                        // Both conditions must hold: the English text matches and the word is
                        // marked.
                        if(itemDB.ItemDatalist[(i*RunningTime) + j].EnglishWord.Contains(inputext.text) && itemDB.ItemDatalist[(i*RunningTime) + j].isMark == true)
                        {
                            loadingItem((i*RunningTime) + j);  
                        }
                    }
                    
                    yield return null;
                }
            }
            else if(Regex.IsMatch(inputext.text, @"[\u4e00-\u9fa5\s]+"))
            {
                
                for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
                {
                    
                    for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                    {
                        if(itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[0].Contains(inputext.text) ||itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[1].Contains(inputext.text) ||itemDB.ItemDatalist[(i*RunningTime) + j].ChineseWord[2].Contains(inputext.text))
                        {
                            if(itemDB.ItemDatalist[(i*RunningTime) + j].isMark == true)
                            {
                                loadingItem((i*RunningTime) + j);  
                            }
                        }
                    }
                    
                    yield return null;
                }
            }
            
            
            
            pageManager.SetText(0);
        }
        else
        {
            
            pageManager.SetText(1);
            // Empty text with the filter on lists only marked words.
            for (i = 0; i < ((itemDB.ItemDatalist.Count -1)/RunningTime )+ 1; i++)
            {
                
                for (j = 0; j < RunningTime && ((i*RunningTime) + j) < itemDB.ItemDatalist.Count ; j++)
                {
                    if(itemDB.ItemDatalist[(i*RunningTime) + j].isMark == true)
                    {
                        loadingItem((i*RunningTime) + j);
                    }
                }
                
                yield return null;
            }
            pageManager.SetText(0);
        }
        // Runs only when the scan finishes without being stopped; NotFoundText shows when no index
        // was collected.
        isSearching.SetActive(false);
        if(list.TargetItemList.Count == 0)
        {
            NotFoundText.SetActive(true);
        }
        
       
        
    }

    /// <summary>
    /// The parameter hides the field i but holds the database index of the match.
    /// </summary>
    void loadingItem(int i)
    {
        list.TargetItemList.Add(i);
        // The label is rebuilt on every match from the database size and the running match count.
        pageManager.NumberOfItemText.text = "單字數量:"+ itemDB.ItemDatalist.Count.ToString() + "/目標單字:" + list.TargetItemList.Count.ToString("0");

        // Only the first MaxItem matches become rows, and later ones are just recorded; with
        // MaxItem 20, match 21 is stored but not created.
        if (list.TargetItemList.Count <= pageManager.MaxItem )
        {
            itemPrefab = Instantiate(item,ContentTransform);
            // The last stored index is the one just added, so the row gets the same value as i.
            itemPrefab.GetComponent<ItemLoading>().Number = list.TargetItemList[list.TargetItemList.Count - 1] ;
            list.ActiveItemList.Add(i);
        }
        
        // Each time the match count reaches a multiple of MaxItem (20, 40, ...), SetText(0) runs
        // mid-scan; a MaxItem of zero would throw here.
        if(list.TargetItemList.Count%pageManager.MaxItem == 0)
        {
            pageManager.SetText(0);
        }
    }

    /// <summary>
    /// Turns the marked filter on, moves the sign to x 120, and restarts Check in search or list
    /// mode depending on whether the field is empty.
    /// </summary>
    public void SetMark()
    {
        MarkSignTransform.localPosition = new Vector3(120,70,0);
        MarkAcrive =  true;
        StopAllCoroutines();
        if(inputField.text == "")
            {
                StartCoroutine(Check(inputField,false,true));
            }
        else
        {
            StartCoroutine(Check(inputField,true,true));
        }
        
    }

    /// <summary>
    /// Mirror of SetMark: turns the filter off, moves the sign back to x 0, and restarts the
    /// unfiltered mode.
    /// </summary>
    public void SetNotMark()
    {
        MarkSignTransform.localPosition = new Vector3(0,70,0);
        MarkAcrive =  false;
        StopAllCoroutines();
        if(inputField.text == "")
            {
                StartCoroutine(Check(inputField,false,false));
            }
        else
        {
            StartCoroutine(Check(inputField,true,false));
        }
       
    }

    
}
