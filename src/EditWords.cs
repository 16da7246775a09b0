/*
 * Switches one word row between a read-only view (Text labels) and an edit view (InputFields).
 * Leaving edit mode writes the English word and up to three Chinese meanings into the database and
 * saves ItemData.json. Ctrl+S saves while editing, and PageManager calls ChangEditMod to save a
 * row before destroying it. Index 0 of vtext and Inputf holds the English word, and indices 1 to 3
 * hold the Chinese meanings.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class EditWords : MonoBehaviour {
    public int Number;
    public ItemDB       itemDB;
    public GameObject   Inputfiled_go;
    public ItemLoading  itemLoading;
    public Text[] vtext;
    public InputField[] Inputf;
    public bool isEditing;
    private int i;

    void Start() {
        // Number is copied from ItemLoading once at start; after that, DeleteItemManager
        // decrements it directly.
        Number = itemLoading.Number;
        // A row created with isEditing already true, as AddItem does, must open in edit mode.
        // Clearing the flag first makes the toggle below take the edit branch instead of the save
        // branch.
        if(isEditing){
            isEditing = false;
            ChangEditMod();
        }
    }

    // Update is called once per frame
    void Update(){
        if( Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.S) && isEditing ){
            ChangEditMod();
        }
    }

    public void ChangEditMod(){
        if(isEditing){
            //編輯模式 => 靜態                        
            isEditing = false;
            Inputfiled_go.SetActive(false);
           
            //更新所有輸入
            for(i = 0;i < 4;i++){
                vtext[i].text = Inputf[i].text;
            }

            //更新英文翻譯
            itemDB.ItemDatalist[Number].EnglishWord = vtext[0].text;

            //更新中文翻譯
            //先把空格填滿
            for( i = 0; i < 3; i++) {
                itemDB.ItemDatalist[Number].ChineseWord[i] = vtext[i + 1].text;
            }

            // Compacts the three meanings so that blanks move to the end. Example: ["", "a", "b"]
            // first becomes ["a", "", "b"]; then [0] is filled and [1] is empty, so b moves up,
            // giving ["a", "b", ""]. Likewise ["", "", "x"] becomes ["x", "", ""].
            if( itemDB.ItemDatalist[Number].ChineseWord[0] == "" ) {
                if( itemDB.ItemDatalist[Number].ChineseWord[1] != "" ) {
                    itemDB.ItemDatalist[Number].ChineseWord[0] = itemDB.ItemDatalist[Number].ChineseWord[1];
                    itemDB.ItemDatalist[Number].ChineseWord[1] = "";
                }
                if( itemDB.ItemDatalist[Number].ChineseWord[2] != "" ) {
                    if( itemDB.ItemDatalist[Number].ChineseWord[0] == "" ) {
                        itemDB.ItemDatalist[Number].ChineseWord[0] = itemDB.ItemDatalist[Number].ChineseWord[2];
                        itemDB.ItemDatalist[Number].ChineseWord[2] = "";
                    } else if ( itemDB.ItemDatalist[Number].ChineseWord[1] == "" ) {
                        itemDB.ItemDatalist[Number].ChineseWord[1] = itemDB.ItemDatalist[Number].ChineseWord[2];
                        itemDB.ItemDatalist[Number].ChineseWord[2] = "";
                    }
                }
            }
            // Closes a gap in the middle, turning ["a", "", "b"] into ["a", "b", ""]; when [2] is
            // also empty this only copies an empty string.
            if( itemDB.ItemDatalist[Number].ChineseWord[1] == "" ) {
                itemDB.ItemDatalist[Number].ChineseWord[1] = itemDB.ItemDatalist[Number].ChineseWord[2];
                itemDB.ItemDatalist[Number].ChineseWord[2] = "";
            }

            // Refreshes the labels from the compacted values so the view shows the reordered
            // meanings.
            for(i = 0; i<3; i++){
                vtext[i+1].text = itemDB.ItemDatalist[Number].ChineseWord[i];
            }
            
            //寫入
            string json = JsonUtility.ToJson(itemDB);

            File.WriteAllText(Application.dataPath + "/ItemData.json", json);
        } else {
            //編輯模式
            isEditing = true;
            
            //開啟InputField
            Inputfiled_go.SetActive(true);
            
            // Focuses the English field and copies the shown values into the inputs, so editing
            // starts from the current text.
            Inputf[0].ActivateInputField();
            //複製value
            for( int i = 0; i < 4; i++){
                Inputf[i].text = vtext[i].text;
            }
        }
    }
}
