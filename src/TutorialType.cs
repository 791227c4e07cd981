/*
 * Tutorial kinds, valued from zero in declaration order, so INTRO is default and ENDING twelve.
 */
namespace BingoParty
{
    public enum TutorialType
    {
        INTRO,
        INTRO_2,
        SCOREBOARD,
        SCOREBOARD_2,
        SCOREBOARD_3,
        CARDS,
        MARKING,
        UNMARKING,
        SWITCHING,
        SWITCHING_2,
        CALLING_BINGO,
        FIREBALL,
        ENDING,
    }
}
