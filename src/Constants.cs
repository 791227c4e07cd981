/*
 * Holds the game's shared tuning values: camera limits, card placement on the table, ink colours,
 * call speeds, the pattern lists for each game type, draw-layer depths, font scales, 3D positions
 * for menu and in-game text, unlock thresholds and timer lengths. Every field is static but
 * neither const nor readonly, so any code can reassign a value at run time. Each array field is
 * one shared instance, so changing an element changes it for every reader. Static initialization
 * builds all values before the class is first used, so no call order is needed.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace BingoParty
{
    /// <summary>
    /// This class defines all the constant variable throughout the project
    /// </summary>
    public static class Constants
    {
        //camera settings
        public static float MAX_ZOOM = 170;
        /// <summary>
        /// Pairs with MAX_ZOOM above, which is 170, so the zoom range between them is 25 units
        /// wide. MIN_ZOOM must stay below MAX_ZOOM for the pair to describe a range.
        /// </summary>
        public static float MIN_ZOOM = 145;
        /// <summary>
        /// No unit conversion is applied here, so 45 reaches its reader exactly as written.
        /// </summary>
        public static float FIELD_OF_VIEW = 45;
        /// <summary>
        /// The near depth of 1 and the far depth of 1000 bracket the viewing range; the near value
        /// must stay below the far one.
        /// </summary>
        public static float MIN_VIEWING_DEPTH = 1;
        public static float MAX_VIEWING_DEPTH = 1000;

        //The order of numeric order for the 6 cards on the board
        public static Vector3[][] CARD_POSITION = new Vector3[][]
        {
            new Vector3[] { 
                //player is at the second positon
                new Vector3(-30f, 0f, -15f),
                new Vector3(0f, 0f, -15f),
                new Vector3(30f, 0f, -15f),

                //the other players
                new Vector3(-30f, 0f, 15f),
                new Vector3(0f, 0f, 15f),
                new Vector3(30f, 0f, 15f),
            },

            new Vector3[] { 
                //player is at the second positon
                new Vector3(-44, 0, -22),
                new Vector3(0, 0, -22),
                new Vector3(44f, 0, -22f),

                //the other players
                new Vector3(-44, 0, 22),
                new Vector3(0, 0, 22),
                new Vector3(44f, 0f, 22f),
            },

            new Vector3[] { 
                //player is at the second positon
                new Vector3(-40, 0, -20),
                new Vector3(0, 0, -20),
                new Vector3(40f, 0, -20f),

                //the other players
                new Vector3(-40, 0, 20),
                new Vector3(0, 0, 20),
                new Vector3(40f, 0f, 20f),
            },

            new Vector3[] { Vector3.Zero }
        };

        /// <summary>
        /// Unlike CARD_POSITION, which holds four layouts, this is a single six-entry layout.
        /// CARD_POSITION's first three layouts have six entries each, and its last has only
        /// Vector3.Zero, so only index 0 is valid in that one. Here the cards form two columns
        /// instead of two rows. Entries 0 to 2 sit at x = -37.55 and entries 3 to 5 at x = 37.55,
        /// each column at z = -30, 0 and 30. The columns are 75.1 units apart.
        /// </summary>
        public static Vector3[] CARD_POSITION_90 = new Vector3[]
        {
            //player is at the second positon
            new Vector3(-37.55f, 0f, -30f),
            new Vector3(-37.55f, 0f, 0),
            new Vector3(-37.55f, 0f, 30f),
            //the other players
            new Vector3(37.55f, 0f, -30f),
            new Vector3(37.55f, 0f, 0f),
            new Vector3(37.55f, 0f, 30f),
        };

        //color
        public static Color BACKGROUND_COLOR = Color.Black;
        /// <summary>
        /// The menu font colour and the title font colour are separate fields, so menu options and
        /// titles can be recoloured independently.
        /// </summary>
        public static Color MENU_FONT_COLOR = Color.Yellow;
        public static Color TITLE_FONT_COLOR = Color.LightSeaGreen;
        /// <summary>
        /// Color.ToVector3 keeps only red, green and blue, each from 0 to 1, and drops alpha, so
        /// Black becomes (0, 0, 0) and White becomes (1, 1, 1). There are sixteen entries, indices
        /// 0 to 15, and UNLOCKABLE_INK below also has sixteen entries.
        /// </summary>
        public static Vector3[] INK_COLOR = 
        {
              Color.Red.ToVector3(),
              Color.Blue.ToVector3(),
              Color.Lime.ToVector3(),
              Color.Cyan.ToVector3(),
              Color.Magenta.ToVector3(),
              Color.Yellow.ToVector3(),
              Color.Black.ToVector3(),
              Color.Gray.ToVector3(),
              Color.White.ToVector3(),
              Color.Brown.ToVector3(),
              Color.Pink.ToVector3(),
              Color.Orange.ToVector3(),
              Color.Purple.ToVector3(),
              Color.Salmon.ToVector3(),
              Color.Teal.ToVector3(),
              Color.Silver.ToVector3()
        };

        //Mean time length
        public static int[] CALL_SPEED =
        {
            5000, 10000, 15000, 20000, 30000
        };

        //Let's play bingo mode pattern types
        public static PatternType[] BINGO_30_PATTERNS = 
        { 
            PatternType.ANY_LINE,
            PatternType.COVER_ALL,
            PatternType.HORIZONTAL_LINE,
            PatternType.VERTICAL_LINE,
            PatternType.DIAGONAL_LINE,
            PatternType.PLUS,
            PatternType.FOUR_CORNERS
        };

        //Let's play bingo mode pattern types
        public static PatternType[] BINGO_80_PATTERNS = 
        { 
            PatternType.ANY_LINE,
            PatternType.COVER_ALL,
            PatternType.HORIZONTAL_LINE,
            PatternType.VERTICAL_LINE,
            PatternType.DIAGONAL_LINE,
            PatternType.POSTAGE_STAMP,
            PatternType.FOUR_CORNERS
        };

        //Player Mode pattern types
        public static PatternType[] BINGO_90_PATTERNS = 
        { 
            PatternType.ANY_LINE_90,
            PatternType.ANY_TWO_LINES_90,
            PatternType.COVER_ALL_90
        };

        //Player Mode pattern types
        public static PatternType[] BINGO_75_PATTERNS_NORMAL = 
        { 
            PatternType.ANY_LINE,
            PatternType.COVER_ALL,
            PatternType.HORIZONTAL_LINE,
            PatternType.VERTICAL_LINE,
            PatternType.DIAGONAL_LINE,
            PatternType.PLUS,
            PatternType.POSTAGE_STAMP,
            PatternType.FOUR_CORNERS
        };

        //Player Mode pattern types
        public static PatternType[] BINGO_75_PATTERNS_ADVANCED = 
        { 
            PatternType.ANY_LINE,
            PatternType.COVER_ALL,
            PatternType.HORIZONTAL_LINE,
            PatternType.VERTICAL_LINE,
            PatternType.DIAGONAL_LINE,
            PatternType.PLUS,
            PatternType.POSTAGE_STAMP,
            PatternType.FOUR_CORNERS,
            PatternType.INSIDE_CORNERS,
            PatternType.CLOVER_LEAF,
            PatternType.INSIDE_FRAME,
            PatternType.TRIPLE_BINGO,
            PatternType.OUTSIDE_FRAME,
            PatternType.KITE,
            PatternType.LUCKY_SEVEN,
            PatternType.BUNNY,
            PatternType.BOWTIE,
            PatternType.LADDER,
            PatternType.HEART,
        };

        //Player Mode pattern types
        public static PatternType[] BINGO_75_PATTERNS_ALL = 
        { 
            PatternType.ANY_LINE,
            PatternType.COVER_ALL,
            PatternType.HORIZONTAL_LINE,
            PatternType.VERTICAL_LINE,
            PatternType.DIAGONAL_LINE,
            PatternType.PLUS,
            PatternType.POSTAGE_STAMP,
            PatternType.FOUR_CORNERS,
            PatternType.INSIDE_CORNERS,
            PatternType.CLOVER_LEAF,
            PatternType.INSIDE_FRAME,
            PatternType.TRIPLE_BINGO,
            PatternType.OUTSIDE_FRAME,
            PatternType.KITE,
            PatternType.LUCKY_SEVEN,
            PatternType.BUNNY,
            PatternType.BOWTIE,
            PatternType.LADDER,
            PatternType.HEART,
            PatternType.ANY_TWO_LINES,
            PatternType.ANY_THREE_LINES,
            PatternType.ANY_FOUR_LINES,
            PatternType.LETTER_A,
            PatternType.LETTER_B,
            PatternType.LETTER_C,
            PatternType.LETTER_D,
            PatternType.LETTER_E,
            PatternType.LETTER_F,
            PatternType.LETTER_G,
            PatternType.LETTER_H,
            PatternType.LETTER_I,
            PatternType.LETTER_J,
            PatternType.LETTER_K,
            PatternType.LETTER_L,
            PatternType.LETTER_M,
            PatternType.LETTER_N,
            PatternType.LETTER_O,
            PatternType.LETTER_P,
            PatternType.LETTER_Q,
            PatternType.LETTER_R,
            PatternType.LETTER_S,
            PatternType.LETTER_T,
            PatternType.LETTER_U,
            PatternType.LETTER_V,
            PatternType.LETTER_W,
            PatternType.LETTER_X,
            PatternType.LETTER_Y,
            PatternType.LETTER_Z,
            PatternType.SMALL_DIAMOND,
            PatternType.LARGE_DIAMOND,
            PatternType.SOLID_DIAMOND,
        };

        //Main menu ui
        public static Vector2 FONT_OFFSET = new Vector2(0, -10f);
        /// <summary>
        /// Sorted by value, the layers run card 0, spot 0.005, cursor 0.01, spot text 0.015, mark
        /// 0.02. The declaration order is not the stacking order: the cursor falls between the spot
        /// and its text. A new layer must slot into this numeric sequence, not the line order.
        /// </summary>
        public static float CARD_LAYER = 0f;
        /// <summary>
        /// The gap of 0.005 between neighbouring layers leaves room to insert a layer between two
        /// existing ones without renumbering the rest.
        /// </summary>
        public static float SPOT_LAYER = 0.005f;
        public static float SPOT_TEXT_LAYER = 0.015f;
        public static float CURSOR_LAYER = 0.01f;
        public static float MARK_LAYER = 0.02f;

        /// <summary>
        /// The font sizes range from 0.5 for WINNER_FONT_SIZE to 0.8 for MENU_TITLE_SIZE, so the
        /// title is the largest text and the winner text the smallest.
        /// </summary>
        public static float MENU_TITLE_SIZE = 0.8f;
        public static float MENU_OPTION_SIZE = 0.74f;
        public static float INSTRUCTION_FONT_SIZE = 0.6f;
        public static float MENU_SIDEBAR_FONT_SIZE = 0.7f;
        public static float WINNER_FONT_SIZE = 0.5f;
        public static float MENU_GAMERTAG_SIZE = 0.7f;

        //The in-game record
        public static Vector3 LAST_CALLED_BALL = new Vector3(-29, 50, -49);
        /// <summary>
        /// The fireball sits 2.5 units below the last-called ball in y, from 50 down to 47.5, with
        /// the same x and z.
        /// </summary>
        public static Vector3 FIRE_BALL_POSITION = new Vector3(-29, 47.5f, -49);
        /// <summary>
        /// This has the same value as LAST_CALLED_BALL, (-29, 50, -49). The two are separate
        /// fields, so changing one does not move the other.
        /// </summary>
        public static Vector3 LAST_CALLED_POSITION = new Vector3(-29, 50, -49f);
        /// <summary>
        /// The text sits 4 units beyond the ball in z, at -53 against -49, at the same x and
        /// height.
        /// </summary>
        public static Vector3 LAST_CALLED_TEXT_POSITION = new Vector3(-29, 50, -53);
        /// <summary>
        /// The pattern texture is 14 units left of the ball in x, at -43 against -29. It is 0.15
        /// further along z, while PATTERN_TEXT_POSITION sits lower, at y = 25.
        /// </summary>
        public static Vector3 PATTERN_TEXTURE_POSITION = new Vector3(-43, 50, -49.15f);
        public static Vector3 PATTERN_TEXT_POSITION = new Vector3(-45, 25, -46);

        /// <summary>
        /// At y = -40 the board sits below the y = 0 plane used by every card position in
        /// CARD_POSITION and CARD_POSITION_90.
        /// </summary>
        public static Vector3 BOARD_POSITION = new Vector3(25, -40, -72);
        public static Vector3 BINGO_POSITION = new Vector3(9.65f, 80, -37);

        //Menu screen positions
        public static Vector3 MENU_TITLE_POSITION = new Vector3(0, -10, -20);
        /// <summary>
        /// Press-start text and the instruction page share the point (0, -10, 20). It mirrors
        /// MENU_TITLE_POSITION's z of -20 across the centre.
        /// </summary>
        public static Vector3 PRESS_START_POSITION = new Vector3(0, -10, 20);
        public static Vector3 INSTRUCTION_PAGE_POSITION = new Vector3(0, -10, 20);
        public static Vector3 MENU_SIDEBAR_POSITION = new Vector3(13.5f, -18, 0);

        //Rule menu
        public static Vector3 FIND_CARD_POSITION = new Vector3(12f, -10, -12.5f);
        /// <summary>
        /// The six rule rows share x = 12 and y = -10 and step 5 units in z, from -12.5 for cards
        /// to 12.5 for count. Inserting a seventh row would mean respacing the others or widening
        /// the range.
        /// </summary>
        public static Vector3 FIND_SPEED_POSITION = new Vector3(12f, -10, -7.5f);
        public static Vector3 FIND_ATMOSPHERE_POSITION = new Vector3(12f, -10, -2.5f);
        public static Vector3 FIND_PATTERN_POSITION = new Vector3(12f, -10, 2.5f);
        public static Vector3 FIND_CALLER_POSITION = new Vector3(12f, -10, 7.5f);
        public static Vector3 FIND_COUNT_POSITION = new Vector3(12f, -10, 12.5f);
        /// <summary>
        /// The y of 0.02 lifts the instruction slightly off the y = 0 plane it shares with the stat
        /// text positions below.
        /// </summary>
        public static Vector3 INSTRUCTION_POSITION = new Vector3(0, 0.02f, 0);

        /// <summary>
        /// The stat columns sit at x = 2.5, 17.5 and 25, so the gap between the first two is 15
        /// units and between the last two is 7.5.
        /// </summary>
        public static Vector3 STAT_TEXT_POSITION = new Vector3(2.5f, 0.02f, 0);
        public static Vector3 STAT_WON_POSITION = new Vector3(17.5f, 0.02f, 0);
        public static Vector3 STAT_PLAYED_POSITION = new Vector3(25, 0.02f, 0);
        /// <summary>
        /// The B-button position sits far off the menu rows, at x = -26.5 and z = 26.5, and 40
        /// units down in y.
        /// </summary>
        public static Vector3 BUTTON_B_POSITION = new Vector3(-26.5f, -40, 26.5f);

        /// <summary>
        /// The option sidebar text and the mark preview share the rule rows' x = 12 and y = -10.
        /// They sit symmetrically at z = -6 and z = 6.
        /// </summary>
        public static Vector3 OPTION_SIDEBAR_TEXT_POSITION = new Vector3(12f, -10, -6f);
        public static Vector3 MARK_PREVIEW_POSITION = new Vector3(12f, -10, 6f);
        /// <summary>
        /// The no-winner position equals Vector3.Zero.
        /// </summary>
        public static Vector3 NO_WINNER_POSITION = new Vector3(0, 0, 0);
        /// <summary>
        /// At y = 70, the tutorial "next" position sits 40 units below the y = 110 used by every
        /// TUTORIAL_POSITION entry.
        /// </summary>
        public static Vector3 TUTORIAL_NEXT_POSITION = new Vector3(20, 70, 10);
        /// <summary>
        /// The fourteen entries are indexed in order. Most are (0, 110, -15); only entries 3 and 4
        /// move to (5.75, 110, -20), and entry 5 moves to (-8, 110, -22). An index past 13 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static Vector3[] TUTORIAL_POSITION = new Vector3[]
        {
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(5.75f, 110, -20),
            new Vector3(5.75f, 110, -20),
            new Vector3(-8, 110, -22),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
            new Vector3(0, 110, -15),
        };
        /// <summary>
        /// The five positions share y = 80 and spread in z around -15. Entry 0 is at the centre,
        /// entries 1 and 2 are 11 units either side (-26 and -4), and entries 3 and 4 are 5.5 units
        /// either side (-20.5 and -9.5).
        /// </summary>
        public static Vector3[] UNLOCKABLE_POSITION = new Vector3[]
        {
            new Vector3(0, 80, -15),
            new Vector3(0, 80, -26),
            new Vector3(0, 80, -4),
            new Vector3(0, 80, -20.5f),
            new Vector3(0, 80, -9.5f)
        };
        /// <summary>
        /// Six menu rows at x = -16.5 and y = -18, the same height as MENU_SIDEBAR_POSITION, spaced
        /// 6 units apart in z from -15 to 15.
        /// </summary>
        public static Vector3[] MENU_POSITION = new Vector3[]
        {
            new Vector3(-16.5f, -18, -15f),
            new Vector3(-16.5f, -18, -9f),
            new Vector3(-16.5f, -18, -3f),
            new Vector3(-16.5f, -18, 3f),
            new Vector3(-16.5f, -18, 9f),
            new Vector3(-16.5f, -18, 15f),
        };

        //GamerTag position
        public static Vector3[] TABLE_GAMERTAG_POSITION = new Vector3[]
        {
            new Vector3(16.5f, -20, -14f),
            new Vector3(16.5f, -20, -10f),
            new Vector3(16.5f, -20, -6f),
            new Vector3(16.5f, -20, -2f),
            new Vector3(16.5f, -20, 2f),
            new Vector3(16.5f, -20, 6f),
            new Vector3(16.5f, -20, 10f),
            new Vector3(16.5f, -20, 14f),
        };

        //GamerPic position
        public static Vector3[] TABLE_GAMERPIC_POSITION = new Vector3[]
        {
            new Vector3(1.5f, -20, -14f),
            new Vector3(1.5f, -20, -10f),
            new Vector3(1.5f, -20, -6f),
            new Vector3(1.5f, -20 ,-2f),
            new Vector3(1.5f, -20, 2f),
            new Vector3(1.5f, -20, 6f),
            new Vector3(1.5f, -20, 10f),
            new Vector3(1.5f, -20, 14f),
        };

        //GamerTag position
        public static Vector3[] WINNER_GAMERTAG_POSITION = new Vector3[]
        {
            new Vector3(-15, -20, -15f),
                new Vector3(0, -20, -15f),
            new Vector3(15, -20, -15f),
            new Vector3(-15, -20, -12f),
                new Vector3(0, -20, -12f),
            new Vector3(15, -20, -12f),
            new Vector3(-15, -20, -9f),
                new Vector3(0, -20, -9f),
            new Vector3(15, -20, -9f),
            new Vector3(-15, -20, -6f),
                new Vector3(0, -20, -6f),
            new Vector3(15, -20, -6f),
            new Vector3(-15, -20, -3f),
                new Vector3(0, -20, -3f),
            new Vector3(15, -20, -3f),
            new Vector3(-15, -20, 0f),
                new Vector3(0, -20, 0f),
            new Vector3(15, -20, 0f),
            new Vector3(-15, -20, 3f),
                new Vector3(0, -20, 3f),
            new Vector3(15, -20, 3f),
            new Vector3(-15, -20, 6f),
                new Vector3(0, -20, 6f),
            new Vector3(15, -20, 6f),
            new Vector3(-15, -20, 9f),
                new Vector3(0, -20, 9f),
            new Vector3(15, -20, 9f),
            new Vector3(-15, -20, 12f),
                new Vector3(0, -20, 12f),
            new Vector3(15, -20, 12f),
            new Vector3(0, -20, 15f),
        };

        //ScreenShot
        public static Vector3 REQUESTING_POSITION = new Vector3(0, -30, 0);

        /// <summary>
        /// Thirteen ascending thresholds; entries 0 and 1 are both 0, so those two are met from the
        /// start. The values then climb from 60 to 6000, and no threshold exists past index 12.
        /// </summary>
        public static int[] UNLOCKABLE_TABLE = new int[]
        {
            0,
            0,
            60,
            120,
            240,
            360,
            600,
            900,
            1500,
            2250,
            3000,
            4500,
            6000,
        };

        /// <summary>
        /// Twenty-one ascending thresholds whose first three entries are 0, so those three are met
        /// from the start. The later steps widen, for example 500 at index 18, 750 at index 19 and
        /// 1000 at index 20.
        /// </summary>
        public static int[] UNLOCKABLE_MARK = new int[]
        {
            0,
            0,
            0,
            5,
            10,
            20,
            30,
            50,
            75,
            100,
            125,
            150,
            175,
            200,
            250,
            300,
            350,
            400,
            500,
            750,
            1000, 
        };

        /// <summary>
        /// Sixteen ascending thresholds whose first three entries are 0. The count matches
        /// INK_COLOR's sixteen entries, from 0 at index 0 up to 500 at index 15.
        /// </summary>
        public static int[] UNLOCKABLE_INK = new int[]
        {
            0,
            0,
            0,
            10,
            20,
            35,
            50,
            75,
            100,
            150,
            200,
            250,
            300,
            350,
            400,
            500,
        };

        /// <summary>
        /// This single threshold of 250 equals UNLOCKABLE_MARK[14] and UNLOCKABLE_INK[11].
        /// </summary>
        public static int UNLOCKABLE_FIREBALL = 250;

        /// <summary>
        /// Four entries, all 5000, one for each state named beside it in that order. Changing one
        /// state's length means editing its index, and any reorder must keep that mapping.
        /// </summary>
        public static int[] TIMER_LENGTH = new int[]
        {
            5000, //game end
            5000, //stopped
            5000, //bingo
            5000, //no bingo
        };
        /// <summary>
        /// At 3000 the unlockable timer is under a third of END_GAME_TIMER's 10000.
        /// </summary>
        public static int UNLOCKABLE_TIMER = 3000;
        public static int END_GAME_TIMER = 10000;
        /// <summary>
        /// Unlike the other timers, this one is a float, so readers get 250 without an integer
        /// conversion.
        /// </summary>
        public static float MENU_TRANSITION_TIMER = 250;
        /// <summary>
        /// One entry for each caller named beside it, in that order. The male caller's 500 is half
        /// of the 1000 used by the other three entries.
        /// </summary>
        public static int[] VOICE_NUMBER_TIMER = new int[]
        {
            500,  //male caller
            1000, //female caller
            1000, //robot caller
            1000, //no caller
        };
        /// <summary>
        /// The zoom timer's 4000 sits between UNLOCKABLE_TIMER's 3000 and the 5000 used throughout
        /// TIMER_LENGTH.
        /// </summary>
        public static int ZOOM_TIMER = 4000;
    }
}
