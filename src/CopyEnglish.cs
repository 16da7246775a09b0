/*
 * Copies the English word to the system clipboard. While the row is being edited it takes the
 * input field's text, otherwise the displayed label, so unsaved edits are what get copied.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyEnglish : MonoBehaviour {
    public EditWords    sEditWords;
    public Text         vtext;
    public InputField   Inputf;
    public void Copyyer() {
        if( sEditWords.isEditing ) {
            GUIUtility.systemCopyBuffer = Inputf.text;
        } else {
            GUIUtility.systemCopyBuffer = vtext.text;
        }
    }
}
