/*
 * Sizes the question-count slider to the item database, where each slider step stands for five
 * questions. With fewer than 10 items the slider object is hidden and a notice is shown instead;
 * above 100 items the maximum is capped at 20 steps, which is 100 questions.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberOfWords : MonoBehaviour
{
    public Slider slider;
    public Text NumberOfWordstext;
    public GameObject wordLower10;
    public ItemDB itemDB;

    public void OnEnable()//调整滑条
    {
        SetSlider();
    }

    public void SetSlider()
    {
        if (itemDB.ItemDatalist.Count < 10)
        {
            this.gameObject.SetActive(false);
            wordLower10.SetActive(true);
        }
        else if (itemDB.ItemDatalist.Count > 100)
        {
            wordLower10.SetActive(false);
            this.gameObject.SetActive(true);

            slider.maxValue = 20;
            NumberOfWordstext.text = (slider.value * 5).ToString("0") + "題";
        }
        else
        {
            wordLower10.SetActive(false);
            this.gameObject.SetActive(true);

            // Integer division: 47 items give a maximum of 9 steps, so at most 45 questions.
            slider.maxValue = itemDB.ItemDatalist.Count / 5;
            NumberOfWordstext.text = (slider.value * 5).ToString("0") + "題";
        }
    }

    public void valueChange()
    {
        if (itemDB.ItemDatalist.Count < 10) 
        {
            slider.maxValue = 1;
            NumberOfWordstext.text = 0.ToString() + "題";
        }
        else
        {
            NumberOfWordstext.text = (slider.value * 5).ToString("0") + "題";
        }
    }
}
