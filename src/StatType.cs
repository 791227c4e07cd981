/*
 * Statistic kinds, numbered from zero in declaration order: FIREBALLS is 0, CARDS_PLAYED is 10.
 */
namespace BingoParty
{
    public enum StatType
    {
        FIREBALLS,
        GAMES_WON_30,
        GAMES_WON_75,
        GAMES_WON_80,
        GAMES_WON_90,
        GAMES_MISCALLED,
        GAMES_PLAYED_30,
        GAMES_PLAYED_75,
        GAMES_PLAYED_80,
        GAMES_PLAYED_90,
        CARDS_PLAYED,
    }
}
