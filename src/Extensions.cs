/*
 * Turns the game's enum values into display text through one overloaded String() extension per
 * enum, so callers write value.String(). Each overload is a plain switch with one fixed label per
 * named member and an empty string for anything else. An integer cast to the enum that matches no
 * case therefore yields "" instead of an exception or the member name. OptionMenuState wraps these
 * labels as "< label >" to build its slidable choices for marks, ink colors, tables and frames.
 */
using System;

namespace BingoParty
{
    /// <summary>
    /// The class is static so the overloads below are extension methods. Overload resolution picks
    /// the one matching the receiver's enum type, so a new enum needs its own overload here.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Labels for the caller voice types. NONE still gets visible text, "No Caller", so the
        /// empty string only appears for values outside the four cases.
        /// </summary>
        public static string String(this CallerType type)
        {
            switch (type)
            {
                case CallerType.MALE:
                    return "Male Caller";
                case CallerType.FEMALE:
                    return "Female Caller";
                case CallerType.ROBOT:
                    return "Robot Caller";
                case CallerType.NONE:
                    return "No Caller";
                // Reached by values outside the named members, such as (CallerType)99; callers get
                // "" and cannot rely on a non-empty label.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Each of the ten named call letters maps to a single character equal to its member name.
        /// The text is spelled out explicitly, so renaming a member does not change what is shown.
        /// </summary>
        public static string String(this CallLetter type)
        {
            switch (type)
            {
                case CallLetter.B:
                    return "B";
                case CallLetter.I:
                    return "I";
                case CallLetter.N:
                    return "N";
                case CallLetter.G:
                    return "G";
                case CallLetter.O:
                    return "O";
                case CallLetter.F:
                    return "F";
                case CallLetter.R:
                    return "R";
                case CallLetter.E:
                    return "E";
                case CallLetter.A:
                    return "A";
                case CallLetter.T:
                    return "T";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Mark labels mostly drop the MARK_ prefix and use title case, with exceptions: MARK_X and
        /// MARK_O stay single letters and MARK_PK does not follow its name at all. OptionMenuState
        /// looks these up by casting a list position to MarkType.
        /// </summary>
        public static string String(this MarkType type)
        {
            switch (type)
            {
                case MarkType.MARK_X:
                    return "X";
                case MarkType.MARK_O:
                    return "O";
                case MarkType.MARK_SCRIBBLE:
                    return "Scribble";
                case MarkType.MARK_STAMP:
                    return "Stamp";
                case MarkType.MARK_DISC:
                    return "Disc";
                case MarkType.MARK_DIME:
                    return "Dime";
                case MarkType.MARK_PENNY:
                    return "Penny";
                // This is the one mark whose text is not derived from its member name, so search
                // for "Kitten" rather than "PK" when tracing it on screen.
                case MarkType.MARK_PK:
                    return "Kitten";
                case MarkType.MARK_HEART:
                    return "Heart";
                case MarkType.MARK_SPADE:
                    return "Spade";
                case MarkType.MARK_DIAMOND:
                    return "Diamond";
                case MarkType.MARK_CLUB:
                    return "Club";
                case MarkType.MARK_CRYSTAL:
                    return "Crystal";
                case MarkType.MARK_BALL:
                    return "Ball";
                case MarkType.MARK_SLASH:
                    return "Slash";
                case MarkType.MARK_STAR:
                    return "Star";
                case MarkType.MARK_INK:
                    return "Ink";
                case MarkType.MARK_SMILEY:
                    return "Smiley";
                case MarkType.MARK_NOTE:
                    return "Note";
                case MarkType.MARK_BOLT:
                    return "Bolt";
                case MarkType.MARK_SQUEEBLE:
                    return "Squeeble";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Names for the sixteen ink colors. OptionMenuState builds one "&lt; name &gt;" texture
        /// per unlocked color from these.
        /// </summary>
        public static string String(this InkColor type)
        {
            switch (type)
            {
                case InkColor.RED:
                    return "Red";
                case InkColor.BLUE:
                    return "Blue";
                case InkColor.GREEN:
                    return "Green";
                case InkColor.CYAN:
                    return "Cyan";
                case InkColor.MAGENTA:
                    return "Magenta";
                case InkColor.YELLOW:
                    return "Yellow";
                case InkColor.BLACK:
                    return "Black";
                case InkColor.GRAY:
                    return "Gray";
                case InkColor.WHITE:
                    return "White";
                case InkColor.BROWN:
                    return "Brown";
                case InkColor.PINK:
                    return "Pink";
                case InkColor.ORANGE:
                    return "Orange";
                case InkColor.PURPLE:
                    return "Purple";
                case InkColor.SALMON:
                    return "Salmon";
                case InkColor.TEAL:
                    return "Teal";
                case InkColor.SILVER:
                    return "Silver";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Names for ParticleType, which the options menu offers as the frame choice. BALL yields
        /// "Ball", the same text MarkType.MARK_BALL yields, so a label alone does not tell which
        /// enum it came from.
        /// </summary>
        public static string String(this ParticleType type)
        {
            switch (type)
            {
                case ParticleType.CHASE:
                    return "Chase";
                case ParticleType.GLOW:
                    return "Glow";
                case ParticleType.FIRE:
                    return "Fire";
                case ParticleType.RAT:
                    return "Rat";
                case ParticleType.BALL:
                    return "Ball";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Table labels group the BLANK_ members as "Solid &lt;color&gt;" and number the two marble
        /// tables, so MARBLE reads "Marble 1" and MARBLE_2 reads "Marble 2". STAINED_GLASS is
        /// shortened to "Glass".
        /// </summary>
        public static string String(this Table type)
        {
            switch (type)
            {
                case Table.STAINED_GLASS:
                    return "Glass";
                case Table.WOOD:
                    return "Wood";
                case Table.MARBLE:
                    return "Marble 1";
                case Table.MARBLE_2:
                    return "Marble 2";
                case Table.BLANK_BLACK:
                    return "Solid Black";
                case Table.BLANK_BLUE:
                    return "Solid Blue";
                case Table.BLANK_CYAN:
                    return "Solid Cyan";
                case Table.BLANK_GRAY:
                    return "Solid Gray";
                case Table.BLANK_GREEN:
                    return "Solid Green";
                case Table.BLANK_PURPLE:
                    return "Solid Purple";
                case Table.BLANK_RED:
                    return "Solid Red";
                case Table.BLANK_WHITE:
                    return "Solid White";
                case Table.BLANK_YELLOW:
                    return "Solid Yellow";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Pattern labels are not unique: ANY_LINE_90 and ANY_TWO_LINES_90 repeat the texts of
        /// ANY_LINE and ANY_TWO_LINES, so a label cannot be mapped back to one PatternType. Only
        /// COVER_ALL_90 gets its own text, "Full House", distinct from COVER_ALL's "Cover All".
        /// </summary>
        public static string String(this PatternType type)
        {
            switch (type)
            {
                case PatternType.ANY_LINE:
                    return "Any Line";
                case PatternType.COVER_ALL:
                    return "Cover All";
                case PatternType.HORIZONTAL_LINE:
                    return "Horizontal";
                case PatternType.VERTICAL_LINE:
                    return "Vertical";
                case PatternType.DIAGONAL_LINE:
                    return "Diagonal";
                case PatternType.PLUS:
                    return "Plus";
                case PatternType.POSTAGE_STAMP:
                    return "Postage Stamp";
                case PatternType.FOUR_CORNERS:
                    return "Four Corners";
                case PatternType.INSIDE_CORNERS:
                    return "Inside Corners";
                case PatternType.CLOVER_LEAF:
                    return "Clover Leaf";
                case PatternType.INSIDE_FRAME:
                    return "Inside Frame";
                case PatternType.TRIPLE_BINGO:
                    return "Triple Bingo";
                case PatternType.OUTSIDE_FRAME:
                    return "Outside Frame";
                case PatternType.KITE:
                    return "Kite";
                case PatternType.LUCKY_SEVEN:
                    return "Lucky Seven";
                case PatternType.BUNNY:
                    return "Bunny";
                case PatternType.BOWTIE:
                    return "Bowtie";
                case PatternType.LADDER:
                    return "Ladder";
                case PatternType.HEART:
                    return "Heart";
                // Counts in the multi-line patterns are written as digits, giving "Any 2 Lines" to
                // "Any 4 Lines", although the member names spell the numbers out.
                case PatternType.ANY_TWO_LINES:
                    return "Any 2 Lines";
                case PatternType.ANY_THREE_LINES:
                    return "Any 3 Lines";
                case PatternType.ANY_FOUR_LINES:
                    return "Any 4 Lines";
                // The 26 LETTER_ members each map to "Letter " followed by their own letter, A
                // through Z.
                case PatternType.LETTER_A:
                    return "Letter A";
                case PatternType.LETTER_B:
                    return "Letter B";
                case PatternType.LETTER_C:
                    return "Letter C";
                case PatternType.LETTER_D:
                    return "Letter D";
                case PatternType.LETTER_E:
                    return "Letter E";
                case PatternType.LETTER_F:
                    return "Letter F";
                case PatternType.LETTER_G:
                    return "Letter G";
                case PatternType.LETTER_H:
                    return "Letter H";
                case PatternType.LETTER_I:
                    return "Letter I";
                case PatternType.LETTER_J:
                    return "Letter J";
                case PatternType.LETTER_K:
                    return "Letter K";
                case PatternType.LETTER_L:
                    return "Letter L";
                case PatternType.LETTER_M:
                    return "Letter M";
                case PatternType.LETTER_N:
                    return "Letter N";
                case PatternType.LETTER_O:
                    return "Letter O";
                case PatternType.LETTER_P:
                    return "Letter P";
                case PatternType.LETTER_Q:
                    return "Letter Q";
                case PatternType.LETTER_R:
                    return "Letter R";
                case PatternType.LETTER_S:
                    return "Letter S";
                case PatternType.LETTER_T:
                    return "Letter T";
                case PatternType.LETTER_U:
                    return "Letter U";
                case PatternType.LETTER_V:
                    return "Letter V";
                case PatternType.LETTER_W:
                    return "Letter W";
                case PatternType.LETTER_X:
                    return "Letter X";
                case PatternType.LETTER_Y:
                    return "Letter Y";
                case PatternType.LETTER_Z:
                    return "Letter Z";
                case PatternType.SMALL_DIAMOND:
                    return "Small Diamond";
                case PatternType.LARGE_DIAMOND:
                    return "Large Diamond";
                case PatternType.SOLID_DIAMOND:
                    return "Solid Diamond";
                case PatternType.ANY_LINE_90:
                    return "Any Line";
                case PatternType.ANY_TWO_LINES_90:
                    return "Any 2 Lines";
                case PatternType.COVER_ALL_90:
                    return "Full House";
                // A pattern value that matches no case, for example an arbitrary integer cast to
                // PatternType, produces "" instead of throwing.
                default:
                    return "";
            }
        }
    }
}
