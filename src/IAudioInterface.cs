/*
 * Controls music and crowd noise, plays named sounds, and has a chosen caller voice speak a
 * letter, a number or a named clip.
 */
namespace BingoParty
{
    public interface IAudioInterface
    {
        void StartMusic();

        void StopMusic();

        void StartCrowd();

        void StopCrowd();

        void ToggleCrowd();
        
        void PlaySound(string soundName);

        void VoiceLetter(CallerType voice, CallLetter letter);
        
        void VoiceNumber(CallerType voice, int number);
        
        void Voice(CallerType voice, string soundName);
    }
}
