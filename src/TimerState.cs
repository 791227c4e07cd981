/*
 * Timer states; GAME_END has value zero, so default(TimerState) yields it.
 */
namespace BingoParty
{
    public enum TimerState
    {
        GAME_END,
        STOPPED,
        BINGO,
        NO_BINGO,
    }
}
