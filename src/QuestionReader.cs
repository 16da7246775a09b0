/*
 * Speaks a text through a new SpeechLib voice object; the async flag makes Speak return before the
 * speech ends.
 */
using UnityEngine;
using SpeechLib;

//注意，要额外导入SpeechLib的动态链接库才能实现想要的功能

public class QuestionReader : MonoBehaviour
{
    public void VoiceFunction(string str)//参数为要读出的文本
    {
        SpVoice voice = new SpVoice();//初始化声源

        voice.Speak(str, SpeechVoiceSpeakFlags.SVSFlagsAsync);//朗读文本，
    }

}
