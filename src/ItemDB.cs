/*
 * Word database asset: a serialized list of records, each with a number, a mark flag, an English
 * word, three Chinese meanings and true and false answer tallies.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemDB", menuName = "creat/ItemDB")]
public class ItemDB : ScriptableObject
{ 
    [System.Serializable]
    public class ItemData {
        
        public int Number;
        public bool isMark;
        public string EnglishWord;
        public string[] ChineseWord = new string[3];
        public int TrueAnsChi;
        public int FalseAnsChi;
        public int TrueAnsEng;
        public int FalseAnsEng;
    }

    public List<ItemData> ItemDatalist;
}
