/*
 * Speaks the row's English word aloud through the Windows speech API's SpVoice. The asynchronous
 * flag makes Speak return without waiting for the speech to finish. Like CopyEnglish, it reads the
 * input field while the row is being edited and the label otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using SpeechLib;

public class Reader : MonoBehaviour {
    public EditWords sEditWords;
    public Text vtext;
    public InputField Inputf;

    public void VoiceFunction() {
        SpVoice voice = new SpVoiceClass();
        if( sEditWords.isEditing ) {
            voice.Speak(Inputf.text, SpeechVoiceSpeakFlags.SVSFlagsAsync);
        } else {
            voice.Speak(vtext.text, SpeechVoiceSpeakFlags.SVSFlagsAsync);
        }
    }
}
