using UnityEngine.UI;
using UnityEngine;

public class FillValueNumber : MonoBehaviour
{
    public Image TargetImage;

    // Update is called once per frame
    void Update()
    {
        // fillAmount runs 0 to 1, so 0.375 shows as "38" after F0 rounding.
        float value = TargetImage.fillAmount * 100;
        gameObject.GetComponent<Text>().text = value.ToString("F0");

    }
}
