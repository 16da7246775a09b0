/*
 * Shows and toggles the mark flag of the word record at the row's EditWords.Number. Start sets the
 * label to "Mark" or leaves it empty, and MarkFunction flips isMark, updates the label and saves
 * the whole database to ItemData.json.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Mark : MonoBehaviour {
    public ItemDB   itemDB;
    public EditWords   editWords;
    public Text     text;

    private void Start() {
        if(itemDB.ItemDatalist[editWords.Number].isMark){
            text.text = "Mark";
        } else {
            text.text = "";
        }
    }

    public void MarkFunction() {
        itemDB.ItemDatalist[editWords.Number].isMark = !itemDB.ItemDatalist[editWords.Number].isMark;
        if(itemDB.ItemDatalist[editWords.Number].isMark){
            text.text = "Mark";
        } else {
            text.text = "";
        }
        string json = JsonUtility.ToJson(itemDB);
        File.WriteAllText(Application.dataPath + "/ItemData.json", json);    
    }
}
