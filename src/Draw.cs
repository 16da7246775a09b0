/*
 * Draws item indexes from a weighted pool kept in a RandomBox. LoadingRandomBox puts every item
 * index in the pool once, plus one extra copy for each net wrong answer in the current language
 * mode, so items answered wrong more often than right come up more often. DrawFunction picks one
 * entry at random, removes every remaining copy of that index, and refills the pool once it is
 * empty, so within one fill each index is drawn at most once.
 */
using UnityEngine;

public class Draw : MonoBehaviour
{
    public ItemDB itemDB;
    public RandomBox randomBox;
    public ModeChang languageMode;

    public int[] QueueSequence;

    int i; int j;

    int TargetNumber;
    int ReturnNumber;

    void Start()
    {
        LoadingRandomBox();
    }

    public int DrawFunction()//抽到的數字
    {
        // The int overload of Random.Range excludes the upper bound, so TargetNumber is always a
        // valid position in Box.
        TargetNumber = Random.Range(0, randomBox.Box.Count);
        ReturnNumber = randomBox.Box[TargetNumber];
        randomBox.Box.RemoveAt(TargetNumber);
        
        while (randomBox.Box.Contains(ReturnNumber))//防止連抽到兩次
        {
            randomBox.Box.Remove(ReturnNumber);
        }


        if (randomBox.Box.Count == 0)
        {
            LoadingRandomBox();
        }
        return ReturnNumber;
    }

    public void LoadingRandomBox()//依答錯次數重新載入隨機箱
    {
        randomBox.Box.Clear();
        if (this.languageMode.Mode == 1)//如果中文=1，
        {
            for (i = 0; i < itemDB.ItemDatalist.Count; i++)
            {
                // Example: FalseAnsChi 5 and TrueAnsChi 2 add three extra copies, and with the
                // unconditional Add below the index appears four times; a zero or negative
                // difference leaves it at one copy.
                if (itemDB.ItemDatalist[i].FalseAnsChi - itemDB.ItemDatalist[i].TrueAnsChi > 0) //如果錯誤率為正數
                {
                    for (j = 0; j < (itemDB.ItemDatalist[i].FalseAnsChi - itemDB.ItemDatalist[i].TrueAnsChi); j++)//將此索引多塞幾次
                    {
                        randomBox.Box.Add(i);
                    }
                }
                randomBox.Box.Add(i);
            }
        }else //英文
        {
            for (i = 0; i < itemDB.ItemDatalist.Count; i++)
            {
                if (itemDB.ItemDatalist[i].FalseAnsEng - itemDB.ItemDatalist[i].TrueAnsEng > 0) //如果錯誤率為正數
                {
                    for (j = 0; j < (itemDB.ItemDatalist[i].FalseAnsEng - itemDB.ItemDatalist[i].TrueAnsEng); j++)//將此索引多塞幾次
                    {
                        randomBox.Box.Add(i);
                    }
                }
                randomBox.Box.Add(i);
            }
        }
    }
}
