/*
 * Only holds references to a label, the game mode and Question; it has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionNumber : MonoBehaviour
{
    public Text text;
    public ModeChang GameMode;
    public Question sQuestion;

    int lastQuestionNumber;
}
