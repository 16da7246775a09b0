/*
 * Flips a two-state Mode between 1 and 2 and shows the matching string, str[0] for mode 1 and
 * str[1] for mode 2. Both branches on the object's name run the same steps, and a Mode other than
 * 1 or 2 stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeChang : MonoBehaviour
{
    public int Mode;//模式 1 或 2
    public Text UItext;//對應顯示文字
    public string[] str;//要被顯示的文字

    public void Chang()
    {
        if (this.gameObject.name == "LanguageMode")//英打中 或 中打英
        {
            if (Mode == 1)
            {
                Mode = 2;
                UItext.text = str[1];
            }
            else if (Mode == 2) 
            {
                Mode = 1;
                UItext.text = str[0];
            }
        }
        else//闖關 或 練習
        {
            if (Mode == 1)
            {
                Mode = 2;
                UItext.text = str[1];
            }
            else if (Mode == 2)
            {
                Mode = 1;
                UItext.text = str[0];
            }

        }
    }

}
