/*
 * Table styles with implicit values from zero, so inserting a member renumbers every later one.
 */
namespace BingoParty
{
    public enum Table
    {
        STAINED_GLASS,
        BLANK_PURPLE,
        BLANK_GREEN,
        BLANK_BLUE,
        WOOD,
        BLANK_CYAN,
        BLANK_GRAY,
        MARBLE,
        BLANK_RED,
        BLANK_WHITE,
        BLANK_YELLOW,
        MARBLE_2,
        BLANK_BLACK,
    }
}
