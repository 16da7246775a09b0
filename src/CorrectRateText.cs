/*
 * Builds the two accuracy lines for one word row: English-to-Chinese in vtext[0] and
 * Chinese-to-English in vtext[1]. Each line gives correct/wrong counts followed by a percentage.
 * The record index is read again from ItemLoading.Number on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorrectRateText : MonoBehaviour {
    public ItemDB itemDB;
    public Text[] vtext;
    public ItemLoading itemLoading;
    public int Number;
    
    public void ShowCorrectRate() {
        Number = itemLoading.Number;
        vtext[0].text = "";
        vtext[0].text += "英翻中:";
        vtext[0].text += itemDB.ItemDatalist[Number].TrueAnsChi.ToString() + "/" + itemDB.ItemDatalist[Number].FalseAnsChi.ToString() + "  ";
        // With no attempts the rate shows "--%" instead of dividing by zero. Otherwise, for
        // example, 3 correct and 1 wrong gives 3 / 4 * 100 = 75.0%; the float cast stops integer
        // division from truncating the ratio to 0.
        if( itemDB.ItemDatalist[Number].TrueAnsChi + itemDB.ItemDatalist[Number].FalseAnsChi == 0 ) {
            vtext[0].text += "--%";
        } else {
            vtext[0].text += ( (float)itemDB.ItemDatalist[Number].TrueAnsChi /( itemDB.ItemDatalist[Number].TrueAnsChi + itemDB.ItemDatalist[Number].FalseAnsChi ) * 100 ).ToString("0.0") + "%";
        }
        
        vtext[1].text = "";
        vtext[1].text += "中翻英:";
        vtext[1].text += itemDB.ItemDatalist[Number].TrueAnsEng.ToString() + "/" + itemDB.ItemDatalist[Number].FalseAnsEng.ToString() + "  ";
        if( itemDB.ItemDatalist[Number].TrueAnsEng + itemDB.ItemDatalist[Number].FalseAnsEng == 0 ) {
            vtext[1].text += "--%";
        } else {
            vtext[1].text += ( (float)itemDB.ItemDatalist[Number].TrueAnsEng /( itemDB.ItemDatalist[Number].TrueAnsEng + itemDB.ItemDatalist[Number].FalseAnsEng ) * 100 ).ToString("0.0") + "%";
        }
    }
}
