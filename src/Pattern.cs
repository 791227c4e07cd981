/*
 * Turns card shapes written as rows of text into boolean spot masks and picks the mask for a card
 * type and a pattern. GetPattern builds a new Pattern on every call, so a caller may change its
 * spots without affecting later calls. The mask's size follows the strings: 3 by 3 for the 30-ball
 * card, 5 by 5 for the 75-ball card and 4 by 4 for the 80-ball card. A mask therefore lines up
 * only with a card of its own type.
 */
namespace BingoParty
{
    //Mask of the spots a shape pattern is made of, as the player sees the card:
    //index = row * width + column, row 0 at the top and column 0 the B column
    public class Pattern
    {
        /// <summary>
        /// Length is rows times width; on a 5 by 5 card the centre spot is index 2 * 5 + 2 = 12.
        /// </summary>
        public bool[] spots; //True for every spot in the pattern

        //Builds the mask from the rows of the card, top row first, 'X' for a spot in the pattern
        public Pattern(params string[] rows)
        {
            // Width comes from the first row alone. A later row that is shorter throws
            // IndexOutOfRangeException, and a longer one has its extra characters ignored. No rows
            // at all throws on rows[0].
            int width = rows[0].Length;
            spots = new bool[rows.Length * width];
            for (int row = 0; row < rows.Length; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    // Only an upper-case 'X' marks a spot; '.', a lower-case 'x' or any other
                    // character leaves it false. Example: the 30-ball plus, ".X.", "XXX", ".X.",
                    // sets indices 1, 3, 4, 5 and 7.
                    spots[row * width + column] = rows[row][column] == 'X';
                }
            }
        }

        //Returns the mask of a shape pattern; null for the lines, postage stamp, cover all and triple bingo
        //(the card checks those by its own rules), for the 90 card type and for patterns a card type doesn't draw
        public static Pattern GetPattern(CardType card, PatternType pattern)
        {
            // Both levels of the switch end in a default that returns null, so an unhandled card
            // type or pattern never throws here.
            switch (card)
            {
                case CardType.BALLS_30:
                    switch (pattern)
                    {
                        case PatternType.PLUS:
                            return new Pattern(".X.", "XXX", ".X.");
                        case PatternType.FOUR_CORNERS:
                            // On the 3 by 3 card the corners are indices 0, 2, 6 and 8.
                            return new Pattern("X.X", "...", "X.X");
                        default:
                            return null;
                    }
                case CardType.BALLS_75:
                    switch (pattern)
                    {
                        case PatternType.PLUS:
                            // This plus runs through the centre, so it includes spot 12.
                            return new Pattern("..X..", "..X..", "XXXXX", "..X..", "..X..");
                        case PatternType.FOUR_CORNERS:
                            // Corners of the 5 by 5 card: indices 0, 4, 20 and 24.
                            return new Pattern("X...X", ".....", ".....", ".....", "X...X");
                        case PatternType.INSIDE_CORNERS:
                            // Spots 6, 8, 16 and 18 are the corners of the inner 3 by 3 square.
                            return new Pattern(".....", ".X.X.", ".....", ".X.X.", ".....");
                        case PatternType.CLOVER_LEAF:
                            return new Pattern("XX.XX", "XX.XX", "..X..", "XX.XX", "XX.XX");
                        case PatternType.INSIDE_FRAME:
                            // The ring around the centre: its eight spots leave index 12 out.
                            return new Pattern(".....", ".XXX.", ".X.X.", ".XXX.", ".....");
                        case PatternType.OUTSIDE_FRAME:
                            // All sixteen edge spots of the card.
                            return new Pattern("XXXXX", "X...X", "X...X", "X...X", "XXXXX");
                        case PatternType.KITE:
                            // A 2 by 2 block in the top left corner with a tail along the diagonal
                            // to the bottom right: indices 0, 1, 5, 6, 12, 18 and 24.
                            return new Pattern("XX...", "XX...", "..X..", "...X.", "....X");
                        case PatternType.LUCKY_SEVEN:
                            return new Pattern("XXXXX", "...X.", "..X..", ".X...", "X....");
                        case PatternType.BUNNY:
                            return new Pattern(".X.X.", ".X.X.", ".XXX.", ".XXX.", ".XXX.");
                        case PatternType.BOWTIE:
                            return new Pattern("X...X", "XX.XX", "XXXXX", "XX.XX", "X...X");
                        case PatternType.LADDER:
                            return new Pattern("X...X", "XXXXX", "X...X", "XXXXX", "X...X");
                        case PatternType.HEART:
                            return new Pattern(".X.X.", "XXXXX", "XXXXX", ".XXX.", "..X..");
                        case PatternType.LETTER_A:
                            return new Pattern(".XXX.", "X...X", "XXXXX", "X...X", "X...X");
                        case PatternType.LETTER_B:
                            return new Pattern("XXXX.", "X...X", "XXXX.", "X...X", "XXXX.");
                        case PatternType.LETTER_C:
                            return new Pattern(".XXXX", "X....", "X....", "X....", ".XXXX");
                        case PatternType.LETTER_D:
                            return new Pattern("XXXX.", "X...X", "X...X", "X...X", "XXXX.");
                        case PatternType.LETTER_E:
                            return new Pattern("XXXXX", "X....", "XXXX.", "X....", "XXXXX");
                        case PatternType.LETTER_F:
                            return new Pattern("XXXXX", "X....", "XXXX.", "X....", "X....");
                        case PatternType.LETTER_G:
                            return new Pattern(".XXXX", "X....", "X.XXX", "X...X", ".XXX.");
                        case PatternType.LETTER_H:
                            return new Pattern("X...X", "X...X", "XXXXX", "X...X", "X...X");
                        case PatternType.LETTER_I:
                            return new Pattern("XXXXX", "..X..", "..X..", "..X..", "XXXXX");
                        case PatternType.LETTER_J:
                            return new Pattern("XXXXX", "...X.", "...X.", "X..X.", ".XX..");
                        case PatternType.LETTER_K:
                            return new Pattern("X...X", "X..X.", "XXX..", "X..X.", "X...X");
                        case PatternType.LETTER_L:
                            return new Pattern("X....", "X....", "X....", "X....", "XXXXX");
                        case PatternType.LETTER_M:
                            return new Pattern("X...X", "XX.XX", "X.X.X", "X...X", "X...X");
                        case PatternType.LETTER_N:
                            return new Pattern("X...X", "XX..X", "X.X.X", "X..XX", "X...X");
                        case PatternType.LETTER_O:
                            return new Pattern(".XXX.", "X...X", "X...X", "X...X", ".XXX.");
                        case PatternType.LETTER_P:
                            return new Pattern("XXXX.", "X...X", "XXXX.", "X....", "X....");
                        case PatternType.LETTER_Q:
                            return new Pattern(".XXX.", "X...X", "X.X.X", "X..X.", ".XX.X");
                        case PatternType.LETTER_R:
                            return new Pattern("XXXX.", "X...X", "XXXX.", "X..X.", "X...X");
                        case PatternType.LETTER_S:
                            return new Pattern(".XXXX", "X....", ".XXX.", "....X", "XXXX.");
                        case PatternType.LETTER_T:
                            return new Pattern("XXXXX", "..X..", "..X..", "..X..", "..X..");
                        case PatternType.LETTER_U:
                            return new Pattern("X...X", "X...X", "X...X", "X...X", ".XXX.");
                        case PatternType.LETTER_V:
                            return new Pattern("X...X", "X...X", "X...X", ".X.X.", "..X..");
                        case PatternType.LETTER_W:
                            return new Pattern("X...X", "X...X", "X.X.X", "XX.XX", "X...X");
                        case PatternType.LETTER_X:
                            return new Pattern("X...X", ".X.X.", "..X..", ".X.X.", "X...X");
                        case PatternType.LETTER_Y:
                            return new Pattern("X...X", ".X.X.", "..X..", "..X..", "..X..");
                        case PatternType.LETTER_Z:
                            return new Pattern("XXXXX", "...X.", "..X..", ".X...", "XXXXX");
                        case PatternType.SMALL_DIAMOND:
                            // SMALL_DIAMOND leaves the centre out: spots 7, 11, 13 and 17.
                            return new Pattern(".....", "..X..", ".X.X.", "..X..", ".....");
                        case PatternType.LARGE_DIAMOND:
                            return new Pattern("..X..", ".X.X.", "X...X", ".X.X.", "..X..");
                        case PatternType.SOLID_DIAMOND:
                            // SOLID_DIAMOND is LARGE_DIAMOND's eight-spot outline filled in,
                            // centre 12 included, for thirteen spots.
                            return new Pattern("..X..", ".XXX.", "XXXXX", ".XXX.", "..X..");
                        default:
                            return null;
                    }
                case CardType.BALLS_80:
                    switch (pattern)
                    {
                        case PatternType.FOUR_CORNERS:
                            // The 80-ball card is 4 by 4, so its corners are indices 0, 3, 12 and
                            // 15.
                            return new Pattern("X..X", "....", "....", "X..X");
                        default:
                            return null;
                    }
                // BALLS_90 and any other card type end here, before the pattern is looked at.
                default:
                    return null;
            }
        }
    }
}
