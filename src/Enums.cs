/*
 * Named value sets for the game's settings, card kinds, looks, network messages and session
 * properties. A member without an explicit value is one more than the member before it, so the
 * order of the members is their value. ProfileManager casts loop counters to InkColor, MarkType
 * and ParticleType and indexes tables by InkColor, so in those enums the order is also the unlock
 * order and the table order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
    /// <summary>
    /// NONE is -1, so NORMAL is 0, ADVANCED 1 and ALL 2.
    /// </summary>
    public enum PatternList : int
    {
        // No pattern list (games other than 75-ball)
        NONE = -1,

        // Normal pattern list
        NORMAL,

        // Advanced pattern list
        ADVANCED,

        // All patterns list
        ALL
    }

    /// <summary>
    /// ONE_CARD is 1, so each member's value is its card count: (int)CardCount.FOUR_CARDS is 4.
    /// </summary>
    public enum CardCount : int
    {
        // Card counts.
        ONE_CARD = 1,
        TWO_CARDS,
        THREE_CARDS,
        FOUR_CARDS,
        FIVE_CARDS,
        SIX_CARDS
    }

    /// <summary>
    /// Pattern.GetPattern switches on this, and BALLS_90 gets no shape masks there.
    /// </summary>
    public enum CardType : int
    {
        BALLS_30 = 0,
        BALLS_75,
        BALLS_80,
        BALLS_90
    }

    public enum InkColor : int
    {
        // Colors
        RED = 0,
        BLUE,
        GREEN,
        CYAN,
        MAGENTA,
        YELLOW,
        BLACK,
        GRAY,
        WHITE,
        BROWN,
        PINK,
        ORANGE,
        PURPLE,
        SALMON,
        TEAL,
        SILVER
    }

    public enum MarkType : int
    {
        // Marks
        MARK_X = 0,
        MARK_O,
        MARK_SCRIBBLE,
        MARK_STAMP,
        MARK_DISC,
        MARK_DIME,
        MARK_BOLT,
        MARK_HEART,
        MARK_SPADE,
        MARK_DIAMOND,
        MARK_CLUB,
        MARK_PENNY,
        MARK_CRYSTAL,
        MARK_BALL,
        MARK_SLASH,
        MARK_STAR,
        MARK_INK,
        MARK_NOTE,
        MARK_SMILEY,
        MARK_SQUEEBLE,
        MARK_PK
    }

    public enum Atmosphere : int
    {
        CASUAL = 0,
        RELAXED,
        STRICT
    }

    public enum CallerType : int
    {
        // Calling
        MALE = 0,
        FEMALE,
        ROBOT,
        NONE
    }

    public enum CallLetter : int
    {
        NONE,
        B,
        I,
        N,
        G,
        O,
        F,
        R,
        E,
        A,
        T
    }

    /// <summary>
    /// Values are positions (FIVE_SECONDS is 0, THIRTY_SECONDS is 4), not seconds.
    /// </summary>
    public enum CallSpeed : int
    {
        // Calling
        FIVE_SECONDS = 0,
        TEN_SECONDS,
        FIFTEEN_SECONDS,
        TWENTY_SECONDS,
        THIRTY_SECONDS
    }

    public enum ParlorType : int
    {
        BINGO = 0,
        PURPLE,
        PARTY,
        HAPPY,
        AVIAN,
        CAT,
        CARD,
        BEAR,
        VIDEO,
        GAME,
        BLUE,
        APPLE,
        GLASS
    }

    public enum ParlorName : int
    {
        PARLOR = 0,
        BAR,
        SPOT,
        PALACE,
        LODGE,
        INN,
        MANOR,
        PIT,
        HALL,
        HOUSE,
        LOUNGE,
        CENTER,
        HARBOR,
        SHACK,
        DEN
    }

    /// <summary>
    /// Frames unlock as a prefix of this order, and ProfileManager lists two frame thresholds, so
    /// only CHASE and GLOW can become frames.
    /// </summary>
    public enum ParticleType : int
    {
        CHASE = 0,
        GLOW,
        FIRE,
        RAT,
        BALL
    }

    public enum NetInfoType : int
    {
        SEED = 0,
        CALL,
        BINGO,
        TABLE
    }

    public enum NetTableType : int
    {
        REQUEST = 0,
        SEND,
        SET,
        FULL,
        CONFIRM
    }

    public enum FontType : int
    {
        TUFFY = 0,
        WHITE_RABBIT
    }

    public enum NSAvailability : int
    {
        PUBLIC = 0,
        FRIENDS
    }

    /// <summary>
    /// Both members have explicit values, so these are counts, not positions.
    /// </summary>
    public enum MaxGamerCount : int
    {
        LOCAL = 4,
        BINGO = 31
    }

    /// <summary>
    /// RESERVED_1 holds index 5, which keeps PARLOR_TYPE at 6 and PARLOR_NAME at 7.
    /// </summary>
    public enum NSPropertyIndex : int
    {
        GAME_TYPE = 0,
        ATMOSPHERE,
        CALLER_TYPE,
        CALLING_SPEED,
        PATTERN_LIST,
        RESERVED_1,
        PARLOR_TYPE,
        PARLOR_NAME
    }
}
