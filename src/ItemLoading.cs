/*
 * Fills a newly instantiated word row from the database record at index Number: its ordinal,
 * English word, three Chinese meanings and two accuracy lines. Number has to be set before Start
 * runs, as the creators of these rows do right after Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemLoading : MonoBehaviour {
    public int          Number;
    public ItemDB       itemDB;
    public CorrectRateText correctRateText;
    public Text     NumberText;
    public Text[]   Words;
    public Text[]   vtext;

    void Start() {
        // Shows the record's stored Number plus one, so the first record reads 1.
        NumberText.text = (itemDB.ItemDatalist[Number].Number + 1).ToString("0");
        Words[0].text = itemDB.ItemDatalist[Number].EnglishWord;
        Words[1].text = itemDB.ItemDatalist[Number].ChineseWord[0];
        Words[2].text = itemDB.ItemDatalist[Number].ChineseWord[1];
        Words[3].text = itemDB.ItemDatalist[Number].ChineseWord[2];
        //正確率計算
        vtext[0].text = "";
        vtext[0].text += "英翻中:";
        vtext[0].text +=  itemDB.ItemDatalist[Number].TrueAnsChi.ToString() + "/" + itemDB.ItemDatalist[Number].FalseAnsChi.ToString() + "  ";
        if( itemDB.ItemDatalist[Number].TrueAnsChi + itemDB.ItemDatalist[Number].FalseAnsChi == 0 ) {
            vtext[0].text += "--%";
        } else {
            vtext[0].text +=  ( (float)itemDB.ItemDatalist[Number].TrueAnsChi /( itemDB.ItemDatalist[Number].TrueAnsChi + itemDB.ItemDatalist[Number].FalseAnsChi ) * 100 ).ToString("0.0") + "%";
        }
        

        vtext[1].text = "";
        vtext[1].text += "中翻英:";
        vtext[1].text += itemDB.ItemDatalist[Number].TrueAnsEng.ToString() + "/" + itemDB.ItemDatalist[Number].FalseAnsEng.ToString() + "  ";
        if( itemDB.ItemDatalist[Number].TrueAnsEng + itemDB.ItemDatalist[Number].FalseAnsEng == 0 ) {
            vtext[1].text += "--%";
        } else {
            vtext[1].text +=  ( (float)itemDB.ItemDatalist[Number].TrueAnsEng /( itemDB.ItemDatalist[Number].TrueAnsEng + itemDB.ItemDatalist[Number].FalseAnsEng ) * 100 ).ToString("0.0") + "%";
        }

        // ShowCorrectRate reads its record index from this component's Number.
        correctRateText.ShowCorrectRate();
    }
}
