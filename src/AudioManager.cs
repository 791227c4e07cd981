/*
 * Loads one XACT engine with a general wave bank and sound bank and one wave and sound bank pair
 * per caller, then plays cues from them by name. The music and crowd cues are kept in fields so
 * they can be stopped or toggled later. Sound effects and caller lines are played with PlayCue and
 * are not tracked. Initialize must run before any play method, because every bank is null until
 * then. Update must keep running so the engine advances cue playback.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace BingoParty
{
    public class AudioManager : GameComponent, IAudioInterface
    {
        /// <summary>
        /// Every wave bank and sound bank below is created on this engine, so their cues can find
        /// wave data loaded into it.
        /// </summary>
        private AudioEngine audio;

        private WaveBank waves;
        private WaveBank maleWaves;
        private WaveBank femaleWaves;
        private WaveBank robotWaves;

        private SoundBank sounds;
        private SoundBank male;
        private SoundBank female;
        private SoundBank robot;

        private Cue music;
        private Cue crowd;

        public AudioManager(Game game) : base(game)
        {

        }

        public override void Initialize()
        {
            this.audio = new AudioEngine(@".\Content\Sounds\BingoPartyXbox.xgs");
            this.waves = new WaveBank(audio, @".\Content\Sounds\WaveBankXbox.xwb");
            this.maleWaves = new WaveBank(audio, @".\Content\Sounds\MaleWavesXbox.xwb");
            this.femaleWaves = new WaveBank(audio, @".\Content\Sounds\FemaleWavesXbox.xwb");
            this.robotWaves = new WaveBank(audio, @".\Content\Sounds\RobotWavesXbox.xwb");

            this.sounds = new SoundBank(audio, @".\Content\Sounds\SoundBankXbox.xsb");
            this.male = new SoundBank(audio, @".\Content\Sounds\MaleVoicesXbox.xsb");
            this.female = new SoundBank(audio, @".\Content\Sounds\FemaleVoicesXbox.xsb");
            this.robot = new SoundBank(audio, @".\Content\Sounds\RobotVoicesXbox.xsb");

            base.Initialize();
        }

        public void StartMusic()
        {
            // A stopped XACT cue cannot be played again, so a new one is fetched with GetCue. The
            // IsStopped check stops a second call from starting an overlapping music cue while one
            // is still going.
            if (this.music == null || this.music.IsStopped)
            {
                this.music = this.sounds.GetCue("menuMusic");
                this.music.Play();
            }
        }

        public void StopMusic()
        {
            if (this.music != null && this.music.IsPlaying)
            {
                // Immediate cuts the sound at once instead of playing any release the cue was
                // authored with.
                this.music.Stop(AudioStopOptions.Immediate);
            }
        }


        public void StartCrowd()
        {
            // This method does not check for an existing cue. Each call gets and plays a new one,
            // and the field then refers only to the newest.
            this.crowd = this.sounds.GetCue("crowd");
            this.crowd.Play();
        }

        public void StopCrowd()
        {
            if (this.crowd != null && this.crowd.IsPlaying)
            {
                this.crowd.Stop(AudioStopOptions.Immediate);
            }
        }

        /// <summary>
        /// Nothing happens until StartCrowd has run once, because crowd stays null until then.
        /// </summary>
        public void ToggleCrowd()
        {
            if (this.crowd != null)
            {
                if (this.crowd.IsPlaying)
                {
                    this.crowd.Stop(AudioStopOptions.Immediate);
                }
                else
                {
                    this.StartCrowd();
                }
            }
        }

        public void PlaySound(String soundName)
        {
            this.sounds.PlayCue(soundName);
        }

        /// <summary>
        /// The switch has no default, so a CallerType other than these three plays nothing.
        /// </summary>
        public void Voice(CallerType voice, String soundName)
        {
            switch(voice)
            {
                case CallerType.MALE:
                    this.male.PlayCue(soundName);
                    break;
                case CallerType.FEMALE:
                    this.female.PlayCue(soundName);
                    break;
                case CallerType.ROBOT:
                    this.robot.PlayCue(soundName);
                    break;
            }
        }

        public void VoiceLetter(CallerType voice, CallLetter letter)
        {
            switch (voice)
            {
                case CallerType.MALE:
                    // The cue name is whatever letter.String() returns, looked up in the chosen
                    // caller's sound bank.
                    this.male.PlayCue(letter.String());
                    break;
                case CallerType.FEMALE:
                    this.female.PlayCue(letter.String());
                    break;
                case CallerType.ROBOT:
                    this.robot.PlayCue(letter.String());
                    break;
            }
        }

        /// <summary>
        /// Cue names are two characters wide. A number below 10 gets a leading zero, so 7 plays cue
        /// "07", while 42 plays "42".
        /// </summary>
        public void VoiceNumber(CallerType voice, int number)
        {
            switch (voice)
            {
                case CallerType.MALE:
                    if (number < 10)
                        this.male.PlayCue("0" + number);
                    else
                        this.male.PlayCue("" + number);
                    break;
                case CallerType.FEMALE:
                    if (number < 10)
                        this.female.PlayCue("0" + number);
                    else
                        this.female.PlayCue("" + number);
                    break;
                case CallerType.ROBOT:
                    if (number < 10)
                        this.robot.PlayCue("0" + number);
                    else
                        this.robot.PlayCue("" + number);
                    break;
            }

        }

        /// <summary>
        /// AudioEngine.Update must be called regularly for cues to progress. The null check covers
        /// an Update that runs before Initialize.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.audio != null)
                this.audio.Update();

            base.Update(gameTime);
        }
    }
}
