/*
 * Spawns a floating word at random intervals of 0.5 to 1.2 seconds. Each spawn writes a word drawn
 * through Draw into text and then instantiates gtext under father; nothing spawns while the
 * database is empty.
 */
using UnityEngine;
using UnityEngine.UI;

//單字產生器
public class WordGenerator : MonoBehaviour
{
    public ItemDB itemDB;
    public Draw sDraw;
    public Text text;
    public GameObject gtext;
    public Transform father;
    public float Timer;
    void Start()
    {
        sDraw.LoadingRandomBox();
    }

    // Update is called once per frame
    void Update()
    {
        Timer -= Time.deltaTime;
        if (Timer <= 0 && itemDB.ItemDatalist.Count > 0)
        {
            text.text = itemDB.ItemDatalist[sDraw.DrawFunction()].EnglishWord;
            Instantiate(gtext, father);
            Timer = Random.Range(0.5f, 1.2f);
        }
    }
}
