// Stand-in for the Windows speech library (SpeechLib, the SAPI voice). There is no speech device here: a voice writes
// the text it was asked to say to standard output and keeps it in Spoken for the host and the tests to read.
using System;
using System.Collections.Generic;

namespace SpeechLib
{
    public enum SpeechVoiceSpeakFlags
    {
        SVSFDefault = 0,
        SVSFlagsAsync = 1
    }

    public class SpVoice
    {
        public static readonly List<string> Spoken = new List<string>();

        public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
        {
            Console.WriteLine("[speak] " + Text);
            Spoken.Add(Text);
            return 0;
        }
    }

    public class SpVoiceClass : SpVoice
    {
    }
}
