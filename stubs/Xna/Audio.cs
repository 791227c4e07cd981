// Stand-in for XNA Framework 3.1: XACT audio. No files are read and nothing is heard: SoundBank.PlayCue
// and Cue.Play write `sound: <cue name>`. Cues keep their state (fresh: neither playing nor stopped;
// Play: playing; Stop: stopped) and never end on their own.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions
    {
        Immediate,
    }

    public class AudioEngine
    {
        /// <summary>The settings file is not read (the path is accepted as it is).</summary>
        public AudioEngine(string settingsFile)
        {
        }

        public void Update()
        {
        }
    }

    public class WaveBank
    {
        /// <summary>The wave bank file is not read (the path is accepted as it is).</summary>
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
        }
    }

    public class SoundBank
    {
        /// <summary>The sound bank file is not read (the path is accepted as it is).</summary>
        public SoundBank(AudioEngine audioEngine, string filename)
        {
        }

        /// <summary>A fresh cue of that name: neither playing nor stopped.</summary>
        public Cue GetCue(string name)
        {
            return new Cue(name);
        }

        public void PlayCue(string name)
        {
            new Cue(name).Play();
        }
    }

    public class Cue
    {
        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool IsStopped { get; private set; }

        public void Play()
        {
            IsPlaying = true;
            IsStopped = false;
            StandIn.Write("sound: " + Name);
        }

        public void Stop(AudioStopOptions options)
        {
            IsPlaying = false;
            IsStopped = true;
        }
    }
}
