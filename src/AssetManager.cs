/*
 * Loads the game's shaders, particle settings, models, textures and title video once through
 * Game.Content in Initialize, keeping them in fixed-size arrays. Afterwards the Load* methods only
 * look objects up and load nothing. Models and textures are found by the integer constants
 * declared here, while particles, ink colours, tables, marks and particle textures are found by
 * casting an enum to int, so the order of array slots must match those enum values. Initialize
 * must run before any lookup, because every array is null until then. LoadSpotTexture uses the
 * text service fetched in Initialize to render numbered spot images on demand.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace BingoParty
{
    /// <summary>
    /// As a GameComponent this class gets Initialize and Update from the game's component loop, and
    /// through IAssetInterface it gives other components one place to reach shared assets. Every
    /// stored asset comes from the game's single ContentManager. Loading the same asset name twice
    /// returns the cached instance, so textures stored in more than one array are the same object
    /// and are not separate copies.
    /// </summary>
    public class AssetManager : GameComponent, IAssetInterface
    {
        /// <summary>
        /// Indices into the models array. They run from 0 to 19 without gaps, which matches the
        /// length of 20 set in Initialize. A new model constant needs a matching load line there,
        /// and the array length must grow with it, or LoadModel returns null for the new index.
        /// </summary>
        public const int MODEL_MENU = 0;
        public const int MODEL_SPOT = 1;
        public const int MODEL_CARD_30 = 2;
        public const int MODEL_CARD_75 = 3;
        public const int MODEL_CARD_80 = 4;
        public const int MODEL_CARD_90 = 5;
        public const int MODEL_CURSOR = 6;
        public const int MODEL_TITLE = 7;
        public const int MODEL_BOARD_30 = 8;
        public const int MODEL_BOARD_75 = 9;
        public const int MODEL_BOARD_80 = 10;
        public const int MODEL_BOARD_90 = 11;
        public const int MODEL_BALL = 12;
        public const int MODEL_PATTERN = 13;
        public const int MODEL_SIDEBAR = 14;
        public const int MODEL_TABLE_MENU = 15;
        public const int MODEL_GAMERPIC = 16;
        public const int MODEL_BINGO = 17;
        public const int MODEL_MARK_MENU = 18;
        public const int MODEL_UNLOCKABLE = 19;

        /// <summary>
        /// Indices into the textures array. They run from 0 to 46 without gaps, so the array is
        /// sized to 47 in Initialize. Any new constant must stay inside that length or be matched
        /// by a larger array, because LoadTexture returns null for any index at or above the
        /// length.
        /// </summary>
        public const int TEXTURE_BALL = 0;
        public const int TEXTURE_CURSOR = 1;
        public const int TEXTURE_CARD_30 = 2;
        public const int TEXTURE_CARD_75 = 3;
        public const int TEXTURE_CARD_80 = 4;
        public const int TEXTURE_CARD_90 = 5;
        public const int TEXTURE_TABLE_SELECTED = 6;
        public const int TEXTURE_TABLE_UNSELECTED = 7;
        public const int TEXTURE_BINGO_WIN = 8;
        public const int TEXTURE_FIRE_WIN = 9;
        public const int TEXTURE_RAT_WIN = 10;
        public const int TEXTURE_TITLE_BACKGROUND = 11;
        public const int TEXTURE_BUTTON_BACK = 12;
        public const int TEXTURE_BUTTON_START = 13;
        public const int TEXTURE_BUTTON_TRIGGER = 14;
        public const int TEXTURE_BUTTON_A = 15;
        public const int TEXTURE_BUTTON_B = 16;
        public const int TEXTURE_BUTTON_X = 17;
        public const int TEXTURE_BUTTON_Y = 18;
        public const int TEXTURE_FREE_SPOT = 19;
        public const int TEXTURE_BOARD = 20;
        public const int TEXTURE_TITLE = 21;
        public const int TEXTURE_LOGO = 22;
        public const int TEXTURE_CREDITS = 23;
        public const int TEXTURE_INSTRUCTIONS_CONTROLS = 24;
        public const int TEXTURE_SPEED_1 = 25;
        public const int TEXTURE_SPEED_2 = 26;
        public const int TEXTURE_SPEED_3 = 27;
        public const int TEXTURE_SPEED_4 = 28;
        public const int TEXTURE_SPEED_5 = 29;
        public const int TEXTURE_MARK_RIM = 30;
        public const int TEXTURE_MARK_CRYSTAL = 31;
        public const int TEXTURE_FIRE_TEXTURE = 32;
        public const int TEXTURE_MENU_SELECTED = 33;
        public const int TEXTURE_MENU_UNSELECTED = 34;
        public const int TEXTURE_INSTRUCTIONS_BACKGROUND = 35;
        public const int TEXTURE_MENU_SIDEBAR = 36;
        public const int TEXTURE_BLANK_BLACK = 37;
        public const int TEXTURE_BLANK_BLUE = 38;
        public const int TEXTURE_BLANK_CYAN = 39;
        public const int TEXTURE_BLANK_GRAY = 40;
        public const int TEXTURE_BLANK_GREEN = 41;
        public const int TEXTURE_BLANK_PURPLE = 42;
        public const int TEXTURE_BLANK_RED = 43;
        public const int TEXTURE_BLANK_WHITE = 44;
        public const int TEXTURE_BLANK_YELLOW = 45;
        public const int TEXTURE_UNLOCKABLE = 46;

        /// <summary>
        /// Resolved from Game.Services during Initialize and used only by LoadSpotTexture to draw
        /// numbers.
        /// </summary>
        private ITextInterface text;

        /// <summary>
        /// Shader effects kept loaded and handed out as-is by LoadParticleEffect and
        /// LoadMenuEffect.
        /// </summary>
        private Effect particleShader;
        private Effect menuShader;
        /// <summary>
        /// Five particle settings stored in slots 0 to 4 and indexed by the int value of
        /// ParticleType. Their order must match the order of particleTextures so that one
        /// ParticleType selects a settings object and its texture together.
        /// </summary>
        private ParticleSettings[] particles;
        private Model[] models;
        private Texture2D[] textures;
        /// <summary>
        /// Mark textures indexed by the int value of MarkType. All 21 slots are filled in
        /// Initialize, though not in index order.
        /// </summary>
        private Texture2D[] marks;
        /// <summary>
        /// Table backgrounds indexed by the int value of Table. Four slots hold loaded background
        /// images and the rest reuse the plain blank textures already held in the textures array.
        /// </summary>
        private Texture2D[] tables;
        /// <summary>
        /// Ink colour swatches indexed by the int value of InkColor. All 16 slots are filled, and
        /// several of them share instances with the blank entries in textures.
        /// </summary>
        private Texture2D[] colors;
        /// <summary>
        /// Particle textures kept in step with the particles array, slot for slot.
        /// </summary>
        private Texture2D[] particleTextures;

        /// <summary>
        /// Pattern images for the 30-ball card, in the slot order that LoadPattern's BALLS_30
        /// branch expects.
        /// </summary>
        private Texture2D[] patterns30;

        /// <summary>
        /// Pattern images for the 75-ball card. It holds 51 slots, the largest pattern set, and
        /// LoadPattern's BALLS_75 branch maps each pattern to a fixed slot here.
        /// </summary>
        private Texture2D[] patterns75;

        /// <summary>
        /// Pattern images for the 80-ball card, seven slots read by LoadPattern's BALLS_80 branch.
        /// </summary>
        private Texture2D[] patterns80;

        /// <summary>
        /// Pattern images for the 90-ball card, three slots that only the _90 pattern values in
        /// LoadPattern reach.
        /// </summary>
        private Texture2D[] patterns90;

        /// <summary>
        /// Title video, loaded once and returned by LoadVideo.
        /// </summary>
        private Video logo;

        /// <summary>
        /// Does not load anything. Every asset array stays null until Initialize runs, so no lookup
        /// method may be called before then.
        /// </summary>
        public AssetManager(Game game)
            : base(game)
        {
            
        }

        /// <summary>
        /// Loads every asset in one pass. A missing content file makes ContentManager throw here,
        /// so startup fails at once instead of when the asset is first drawn.
        /// </summary>
        public override void Initialize()
        {
            // Both shaders are loaded first and depend on no other asset.
            particleShader = Game.Content.Load<Effect>("Shaders/ParticleEffect");
            menuShader = Game.Content.Load<Effect>("Shaders/MenuEffect");

            // The slot order 0 to 4 is the mapping that LoadParticle and LoadParticleTexture rely
            // on through the ParticleType cast. Reordering these lines without changing the enum
            // would pair each particle type with the wrong settings.
            particles = new ParticleSettings[5];
            particles[0] = Game.Content.Load<ParticleSettings>("Particles/ChaseSettings");
            particles[1] = Game.Content.Load<ParticleSettings>("Particles/GlowSettings");
            particles[2] = Game.Content.Load<ParticleSettings>("Particles/FireSettings");
            particles[3] = Game.Content.Load<ParticleSettings>("Particles/RatSettings");
            particles[4] = Game.Content.Load<ParticleSettings>("Particles/BallSettings");

            // Length 20 equals MODEL_UNLOCKABLE + 1, which gives exactly one slot per model
            // constant.
            models = new Model[20];
            models[MODEL_MENU] = Game.Content.Load<Model>("Models/option");
            models[MODEL_SPOT] = Game.Content.Load<Model>("Models/spot");
            models[MODEL_CARD_30] = Game.Content.Load<Model>("Models/cardModel-30");
            models[MODEL_CARD_75] = Game.Content.Load<Model>("Models/cardModel-75");
            models[MODEL_CARD_80] = Game.Content.Load<Model>("Models/cardModel-80");
            models[MODEL_CARD_90] = Game.Content.Load<Model>("Models/cardModel-90");
            models[MODEL_CURSOR] = Game.Content.Load<Model>("Models/cursorModel");
            models[MODEL_TITLE] = Game.Content.Load<Model>("Models/instructions");
            models[MODEL_BOARD_30] = Game.Content.Load<Model>("Models/boardModel-30");
            models[MODEL_BOARD_75] = Game.Content.Load<Model>("Models/boardModel-75");
            models[MODEL_BOARD_80] = Game.Content.Load<Model>("Models/boardModel-80");
            models[MODEL_BOARD_90] = Game.Content.Load<Model>("Models/boardModel-90");

            // The second group of models uses indices 12 to 19 and finishes filling the array, so
            // no model slot is left null.
            models[MODEL_BALL] = Game.Content.Load<Model>("Models/ballModel");
            models[MODEL_PATTERN] = Game.Content.Load<Model>("Models/patternModel");
            models[MODEL_SIDEBAR] = Game.Content.Load<Model>("Models/sidebar");
            models[MODEL_TABLE_MENU] = Game.Content.Load<Model>("Models/tableMenu");
            models[MODEL_GAMERPIC] = Game.Content.Load<Model>("Models/picModel");
            models[MODEL_BINGO] = Game.Content.Load<Model>("Models/bingoModel");
            models[MODEL_MARK_MENU] = Game.Content.Load<Model>("Models/markMenu");
            models[MODEL_UNLOCKABLE] = Game.Content.Load<Model>("Models/unlockModel");

            // Length 47 equals TEXTURE_UNLOCKABLE + 1, so each texture constant has one slot.
            textures = new Texture2D[47];
            textures[TEXTURE_BALL] = Game.Content.Load<Texture2D>("Textures/ball");
            textures[TEXTURE_CURSOR] = Game.Content.Load<Texture2D>("Textures/cursor");
            textures[TEXTURE_CARD_30] = Game.Content.Load<Texture2D>("Textures/card-30");
            textures[TEXTURE_CARD_75] = Game.Content.Load<Texture2D>("Textures/card-75");
            textures[TEXTURE_CARD_80] = Game.Content.Load<Texture2D>("Textures/card-80");
            textures[TEXTURE_CARD_90] = Game.Content.Load<Texture2D>("Textures/card-90");
            textures[TEXTURE_TABLE_SELECTED] = Game.Content.Load<Texture2D>("Textures/table-selected");
            textures[TEXTURE_TABLE_UNSELECTED] = Game.Content.Load<Texture2D>("Textures/table-unselected");
            textures[TEXTURE_BINGO_WIN] = Game.Content.Load<Texture2D>("Textures/bingo-win");
            textures[TEXTURE_FIRE_WIN] = Game.Content.Load<Texture2D>("Textures/fire-win");
            textures[TEXTURE_RAT_WIN] = Game.Content.Load<Texture2D>("Textures/rat-win");

            // Title, button, speed, mark-overlay and menu textures fill indices 11 to 36 in
            // constant order.
            textures[TEXTURE_TITLE_BACKGROUND] = Game.Content.Load<Texture2D>("Textures/title-border");
            textures[TEXTURE_BUTTON_BACK] = Game.Content.Load<Texture2D>("Textures/back-button");
            textures[TEXTURE_BUTTON_START] = Game.Content.Load<Texture2D>("Textures/start-button");
            textures[TEXTURE_BUTTON_TRIGGER] = Game.Content.Load<Texture2D>("Textures/trigger-button");
            textures[TEXTURE_BUTTON_A] = Game.Content.Load<Texture2D>("Textures/a-button");
            textures[TEXTURE_BUTTON_B] = Game.Content.Load<Texture2D>("Textures/b-button");
            textures[TEXTURE_BUTTON_X] = Game.Content.Load<Texture2D>("Textures/x-button");
            textures[TEXTURE_BUTTON_Y] = Game.Content.Load<Texture2D>("Textures/y-button");
            textures[TEXTURE_FREE_SPOT] = Game.Content.Load<Texture2D>("Textures/free-space");
            textures[TEXTURE_BOARD] = Game.Content.Load<Texture2D>("Textures/board");
            textures[TEXTURE_TITLE] = Game.Content.Load<Texture2D>("Textures/title");
            textures[TEXTURE_LOGO] = Game.Content.Load<Texture2D>("Textures/logo");
            textures[TEXTURE_CREDITS] = Game.Content.Load<Texture2D>("Textures/credits");
            textures[TEXTURE_INSTRUCTIONS_CONTROLS] = Game.Content.Load<Texture2D>("Textures/instructions-controls");
            textures[TEXTURE_SPEED_1] = Game.Content.Load<Texture2D>("Textures/speed-1");
            textures[TEXTURE_SPEED_2] = Game.Content.Load<Texture2D>("Textures/speed-2");
            textures[TEXTURE_SPEED_3] = Game.Content.Load<Texture2D>("Textures/speed-3");
            textures[TEXTURE_SPEED_4] = Game.Content.Load<Texture2D>("Textures/speed-4");
            textures[TEXTURE_SPEED_5] = Game.Content.Load<Texture2D>("Textures/speed-5");
            // The rim and crystal-edge textures come from the Marks folder but are stored here in
            // textures, not in marks, so they are reached through LoadTexture with their
            // constants.
            textures[TEXTURE_MARK_RIM] = Game.Content.Load<Texture2D>("Textures/Marks/mark-disc-rim");
            textures[TEXTURE_MARK_CRYSTAL] = Game.Content.Load<Texture2D>("Textures/Marks/mark-crystal-edge");
            // This fire texture is loaded here first, and particleTextures reuses the same
            // reference below.
            textures[TEXTURE_FIRE_TEXTURE] = Game.Content.Load<Texture2D>("Textures/fire");
            textures[TEXTURE_MENU_SELECTED] = Game.Content.Load<Texture2D>("Textures/menu-selected");
            textures[TEXTURE_MENU_UNSELECTED] = Game.Content.Load<Texture2D>("Textures/menu-unselected");
            textures[TEXTURE_INSTRUCTIONS_BACKGROUND] = Game.Content.Load<Texture2D>("Textures/instructions-background");
            textures[TEXTURE_MENU_SIDEBAR] = Game.Content.Load<Texture2D>("Textures/menu-sidebar");

            // These blank single-colour textures are loaded into textures first because the tables
            // array copies references from these slots afterwards.
            textures[TEXTURE_BLANK_BLACK] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-black");
            textures[TEXTURE_BLANK_BLUE] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-blue");
            textures[TEXTURE_BLANK_CYAN] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-cyan");
            textures[TEXTURE_BLANK_GRAY] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-gray");
            textures[TEXTURE_BLANK_GREEN] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-green");
            textures[TEXTURE_BLANK_PURPLE] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-purple");
            textures[TEXTURE_BLANK_RED] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-red");
            textures[TEXTURE_BLANK_WHITE] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-white");
            textures[TEXTURE_BLANK_YELLOW] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-yellow");

            // Last texture slot, index 46. After this line every index from 0 to 46 is filled.
            textures[TEXTURE_UNLOCKABLE] = Game.Content.Load<Texture2D>("Textures/unlockable");

            // The swatch order follows InkColor values. Red, blue, green, cyan, yellow, black,
            // gray, white and purple are the same asset names as in the textures array, so
            // ContentManager hands back the already-loaded instances. The other seven colours are
            // loaded only here.
            colors = new Texture2D[16];
            colors[0] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-red");
            colors[1] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-blue");
            colors[2] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-green");
            colors[3] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-cyan");
            colors[4] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-magenta");
            colors[5] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-yellow");
            colors[6] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-black");
            colors[7] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-gray");
            colors[8] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-white");
            colors[9] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-brown");
            colors[10] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-pink");
            // Slot 12 is assigned before slot 11. The slot numbers, not the line order, decide
            // which InkColor value gets which colour, and all 16 slots end up filled.
            colors[12] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-purple");
            colors[11] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-orange");
            colors[13] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-salmon");
            colors[14] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-teal");
            colors[15] = Game.Content.Load<Texture2D>("Textures/Blanks/blank-silver");

            // Slot order is the same as the particles array above. Slots 0 and 1 share one frame
            // texture, slot 2 reuses the fire texture and slot 4 reuses the ball texture, so only
            // two new loads happen here.
            particleTextures = new Texture2D[5];
            particleTextures[0] = Game.Content.Load<Texture2D>("Textures/frame");
            // Copies the reference from slot 0 so that both particle types draw with the same
            // frame image without a second load.
            particleTextures[1] = particleTextures[0];
            particleTextures[2] = textures[TEXTURE_FIRE_TEXTURE];
            particleTextures[3] = Game.Content.Load<Texture2D>("Textures/rat");
            particleTextures[4] = textures[TEXTURE_BALL];

            // The assignments go in no index order, but all 13 slots from 0 to 12 get a value,
            // with 0, 4, 7 and 11 holding image backgrounds. The numeric values of the Table enum
            // must line up with these indices, because LoadTableTexture casts directly.
            tables = new Texture2D[13];
            tables[0] = Game.Content.Load<Texture2D>("Textures/Backgrounds/stainedGlass");
            tables[4] = Game.Content.Load<Texture2D>("Textures/Backgrounds/wood");
            tables[7] = Game.Content.Load<Texture2D>("Textures/Backgrounds/marble");
            tables[11] = Game.Content.Load<Texture2D>("Textures/Backgrounds/marble2");
            // These lines read slots of textures, so they depend on the blank textures having been
            // loaded earlier in this method. Moving the tables block above that load would store
            // nulls.
            tables[12] = textures[TEXTURE_BLANK_BLACK];
            tables[3] = textures[TEXTURE_BLANK_BLUE];
            tables[5] = textures[TEXTURE_BLANK_CYAN];
            tables[6] = textures[TEXTURE_BLANK_GRAY];
            tables[2] = textures[TEXTURE_BLANK_GREEN];
            tables[1] = textures[TEXTURE_BLANK_PURPLE];
            tables[8] = textures[TEXTURE_BLANK_RED];
            tables[9] = textures[TEXTURE_BLANK_WHITE];
            tables[10] = textures[TEXTURE_BLANK_YELLOW];

            // Seven 30-ball patterns. Slots 0 to 4 use the same order as the 75- and 80-ball
            // arrays, while slots 5 and 6 hold plus and corners.
            patterns30 = new Texture2D[7];
            patterns30[0] = Game.Content.Load<Texture2D>("Textures/Patterns/30/any-30");
            patterns30[1] = Game.Content.Load<Texture2D>("Textures/Patterns/30/cover-30");
            patterns30[2] = Game.Content.Load<Texture2D>("Textures/Patterns/30/horizontal-30");
            patterns30[3] = Game.Content.Load<Texture2D>("Textures/Patterns/30/vertical-30");
            patterns30[4] = Game.Content.Load<Texture2D>("Textures/Patterns/30/diagonal-30");
            patterns30[5] = Game.Content.Load<Texture2D>("Textures/Patterns/30/plus-30");
            patterns30[6] = Game.Content.Load<Texture2D>("Textures/Patterns/30/corners-30");

            // The 80-ball set has a postage stamp in slot 5 instead of a plus, and LoadPattern's
            // BALLS_80 branch mirrors that: PLUS on this card type finds no case and returns null.
            patterns80 = new Texture2D[7];
            patterns80[0] = Game.Content.Load<Texture2D>("Textures/Patterns/80/any-80");
            patterns80[1] = Game.Content.Load<Texture2D>("Textures/Patterns/80/cover-80");
            patterns80[2] = Game.Content.Load<Texture2D>("Textures/Patterns/80/horizontal-80");
            patterns80[3] = Game.Content.Load<Texture2D>("Textures/Patterns/80/vertical-80");
            patterns80[4] = Game.Content.Load<Texture2D>("Textures/Patterns/80/diagonal-80");
            patterns80[5] = Game.Content.Load<Texture2D>("Textures/Patterns/80/stamp-80");
            patterns80[6] = Game.Content.Load<Texture2D>("Textures/Patterns/80/corners-80");

            // Slots 0 to 5 follow the shared order, then come the 75-ball-only shapes, the
            // multi-line patterns in 19 to 21, letters A to Z in 22 to 47 and three diamonds in 48
            // to 50. LoadPattern's BALLS_75 branch hard-codes these same indices.
            patterns75 = new Texture2D[51];
            patterns75[0] = Game.Content.Load<Texture2D>("Textures/Patterns/75/any-75");
            patterns75[1] = Game.Content.Load<Texture2D>("Textures/Patterns/75/cover-75");
            patterns75[2] = Game.Content.Load<Texture2D>("Textures/Patterns/75/horizontal-75");
            patterns75[3] = Game.Content.Load<Texture2D>("Textures/Patterns/75/vertical-75");
            patterns75[4] = Game.Content.Load<Texture2D>("Textures/Patterns/75/diagonal-75");
            patterns75[5] = Game.Content.Load<Texture2D>("Textures/Patterns/75/plus-75");
            patterns75[6] = Game.Content.Load<Texture2D>("Textures/Patterns/75/stamp-75");
            patterns75[7] = Game.Content.Load<Texture2D>("Textures/Patterns/75/corners-75");
            patterns75[8] = Game.Content.Load<Texture2D>("Textures/Patterns/75/in-corners-75");
            patterns75[9] = Game.Content.Load<Texture2D>("Textures/Patterns/75/leaf-75");
            patterns75[10] = Game.Content.Load<Texture2D>("Textures/Patterns/75/in-frame-75");
            patterns75[11] = Game.Content.Load<Texture2D>("Textures/Patterns/75/triple-75");
            patterns75[12] = Game.Content.Load<Texture2D>("Textures/Patterns/75/out-frame-75");
            patterns75[13] = Game.Content.Load<Texture2D>("Textures/Patterns/75/kite-75");
            patterns75[14] = Game.Content.Load<Texture2D>("Textures/Patterns/75/seven-75");
            patterns75[15] = Game.Content.Load<Texture2D>("Textures/Patterns/75/bunny-75");
            patterns75[16] = Game.Content.Load<Texture2D>("Textures/Patterns/75/bowtie-75");
            patterns75[17] = Game.Content.Load<Texture2D>("Textures/Patterns/75/ladder-75");
            patterns75[18] = Game.Content.Load<Texture2D>("Textures/Patterns/75/heart-75");
            patterns75[19] = Game.Content.Load<Texture2D>("Textures/Patterns/75/any-2-75");
            patterns75[20] = Game.Content.Load<Texture2D>("Textures/Patterns/75/any-3-75");
            patterns75[21] = Game.Content.Load<Texture2D>("Textures/Patterns/75/any-4-75");
            patterns75[22] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-a-75");
            patterns75[23] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-b-75");
            patterns75[24] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-c-75");
            patterns75[25] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-d-75");
            patterns75[26] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-e-75");
            patterns75[27] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-f-75");
            patterns75[28] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-g-75");
            patterns75[29] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-h-75");
            patterns75[30] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-i-75");
            patterns75[31] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-j-75");
            patterns75[32] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-k-75");
            patterns75[33] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-l-75");
            patterns75[34] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-m-75");
            patterns75[35] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-n-75");
            patterns75[36] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-o-75");
            patterns75[37] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-p-75");
            patterns75[38] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-q-75");
            patterns75[39] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-r-75");
            patterns75[40] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-s-75");
            patterns75[41] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-t-75");
            patterns75[42] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-u-75");
            patterns75[43] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-v-75");
            patterns75[44] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-w-75");
            patterns75[45] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-x-75");
            patterns75[46] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-y-75");
            patterns75[47] = Game.Content.Load<Texture2D>("Textures/Patterns/75/letter-z-75");
            patterns75[48] = Game.Content.Load<Texture2D>("Textures/Patterns/75/small-diamond-75");
            patterns75[49] = Game.Content.Load<Texture2D>("Textures/Patterns/75/large-diamond-75");
            patterns75[50] = Game.Content.Load<Texture2D>("Textures/Patterns/75/solid-diamond-75");

            // The 90-ball set has only any-line, any-two-lines and cover-all, reached through
            // their own _90 pattern values.
            patterns90 = new Texture2D[3];
            patterns90[0] = Game.Content.Load<Texture2D>("Textures/Patterns/90/any-90");
            patterns90[1] = Game.Content.Load<Texture2D>("Textures/Patterns/90/any-2-90");
            patterns90[2] = Game.Content.Load<Texture2D>("Textures/Patterns/90/cover-90");

            // GameServiceContainer returns null when no ITextInterface is registered. The text
            // service therefore has to be added to Game.Services before this component
            // initializes, or LoadSpotTexture will have no text service to call.
            text = (ITextInterface)Game.Services.GetService(typeof(ITextInterface));

            // 21 slots, filled below in mixed order. Each slot 0 to 20 gets exactly one mark, with
            // slot 6 set last but one and slot 20 set early.
            marks = new Texture2D[21];

            marks[0] = Game.Content.Load<Texture2D>("Textures/Marks/mark-X");
            marks[1] = Game.Content.Load<Texture2D>("Textures/Marks/mark-O");
            marks[2] = Game.Content.Load<Texture2D>("Textures/Marks/mark-scribble");
            marks[3] = Game.Content.Load<Texture2D>("Textures/Marks/mark-stamp");
            marks[4] = Game.Content.Load<Texture2D>("Textures/Marks/mark-disc");
            marks[5] = Game.Content.Load<Texture2D>("Textures/Marks/mark-dime");
            marks[11] = Game.Content.Load<Texture2D>("Textures/Marks/mark-penny");
            marks[20] = Game.Content.Load<Texture2D>("Textures/Marks/mark-pk");
            marks[7] = Game.Content.Load<Texture2D>("Textures/Marks/mark-heart");
            marks[8] = Game.Content.Load<Texture2D>("Textures/Marks/mark-spade");
            marks[9] = Game.Content.Load<Texture2D>("Textures/Marks/mark-diamond");
            marks[10] = Game.Content.Load<Texture2D>("Textures/Marks/mark-club");
            marks[12] = Game.Content.Load<Texture2D>("Textures/Marks/mark-crystal");
            marks[13] = Game.Content.Load<Texture2D>("Textures/Marks/mark-ball");
            marks[14] = Game.Content.Load<Texture2D>("Textures/Marks/mark-slash");
            marks[15] = Game.Content.Load<Texture2D>("Textures/Marks/mark-star");
            marks[16] = Game.Content.Load<Texture2D>("Textures/Marks/mark-ink");
            marks[18] = Game.Content.Load<Texture2D>("Textures/Marks/mark-smiley");
            marks[17] = Game.Content.Load<Texture2D>("Textures/Marks/mark-note");
            marks[6] = Game.Content.Load<Texture2D>("Textures/Marks/mark-bolt");
            marks[19] = Game.Content.Load<Texture2D>("Textures/Marks/mark-squeeble");

            // The title video is the last asset loaded, and LoadVideo returns it.
            logo = Game.Content.Load<Video>("Videos/title");

            // The base call comes after all loading, so the component is fully initialized only
            // once every array holds its content.
            base.Initialize();
        }

        /// <summary>
        /// Returns the video loaded in Initialize. Nothing is read from disk here, and the result
        /// is null if Initialize has not run.
        /// </summary>
        public Video LoadVideo()
        {
            return logo;
        }

        /// <summary>
        /// Returns the particle shader instance shared with every caller, so any parameter a caller
        /// sets on it is seen by all other users.
        /// </summary>
        public Effect LoadParticleEffect()
        {
            return particleShader;
        }

        /// <summary>
        /// Returns the one shared menu shader instance, so parameter changes are visible to all
        /// users in the same way.
        /// </summary>
        public Effect LoadMenuEffect()
        {
            return menuShader;
        }

        /// <summary>
        /// Two-level switch that picks the pattern array by card type, then the slot by pattern. It
        /// returns null for any pattern that card type does not have. For example, BALLS_80 with
        /// PLUS falls to the inner default and gives null, while BALLS_75 with PLUS returns slot 5.
        /// Callers must handle a null result.
        /// </summary>
        public Texture2D LoadPattern(CardType card, PatternType pattern)
        {
            switch (card)
            {
                case CardType.BALLS_30:
                    switch (pattern)
                    {
                        case PatternType.ANY_LINE:
                            return patterns30[0];
                        case PatternType.COVER_ALL:
                            return patterns30[1];
                        case PatternType.HORIZONTAL_LINE:
                            return patterns30[2];
                        case PatternType.VERTICAL_LINE:
                            return patterns30[3];
                        case PatternType.DIAGONAL_LINE:
                            return patterns30[4];
                        case PatternType.PLUS:
                            return patterns30[5];
                        case PatternType.FOUR_CORNERS:
                            return patterns30[6];
                        default:
                            return null;
                    }
                case CardType.BALLS_75:
                    switch (pattern)
                    {
                        case PatternType.ANY_LINE:
                            return patterns75[0];
                        case PatternType.COVER_ALL:
                            return patterns75[1];
                        case PatternType.HORIZONTAL_LINE:
                            return patterns75[2];
                        case PatternType.VERTICAL_LINE:
                            return patterns75[3];
                        case PatternType.DIAGONAL_LINE:
                            return patterns75[4];
                        case PatternType.PLUS:
                            return patterns75[5];
                        case PatternType.POSTAGE_STAMP:
                            return patterns75[6];
                        case PatternType.FOUR_CORNERS:
                            return patterns75[7];
                        case PatternType.INSIDE_CORNERS:
                            return patterns75[8];
                        case PatternType.CLOVER_LEAF:
                            return patterns75[9];
                        case PatternType.INSIDE_FRAME:
                            return patterns75[10];
                        case PatternType.TRIPLE_BINGO:
                            return patterns75[11];
                        case PatternType.OUTSIDE_FRAME:
                            return patterns75[12];
                        case PatternType.KITE:
                            return patterns75[13];
                        case PatternType.LUCKY_SEVEN:
                            return patterns75[14];
                        case PatternType.BUNNY:
                            return patterns75[15];
                        case PatternType.BOWTIE:
                            return patterns75[16];
                        case PatternType.LADDER:
                            return patterns75[17];
                        case PatternType.HEART:
                            return patterns75[18];
                        case PatternType.ANY_TWO_LINES:
                            return patterns75[19];
                        case PatternType.ANY_THREE_LINES:
                            return patterns75[20];
                        case PatternType.ANY_FOUR_LINES:
                            return patterns75[21];
                        case PatternType.LETTER_A:
                            return patterns75[22];
                        case PatternType.LETTER_B:
                            return patterns75[23];
                        case PatternType.LETTER_C:
                            return patterns75[24];
                        case PatternType.LETTER_D:
                            return patterns75[25];
                        case PatternType.LETTER_E:
                            return patterns75[26];
                        case PatternType.LETTER_F:
                            return patterns75[27];
                        case PatternType.LETTER_G:
                            return patterns75[28];
                        case PatternType.LETTER_H:
                            return patterns75[29];
                        case PatternType.LETTER_I:
                            return patterns75[30];
                        case PatternType.LETTER_J:
                            return patterns75[31];
                        case PatternType.LETTER_K:
                            return patterns75[32];
                        case PatternType.LETTER_L:
                            return patterns75[33];
                        case PatternType.LETTER_M:
                            return patterns75[34];
                        case PatternType.LETTER_N:
                            return patterns75[35];
                        case PatternType.LETTER_O:
                            return patterns75[36];
                        case PatternType.LETTER_P:
                            return patterns75[37];
                        case PatternType.LETTER_Q:
                            return patterns75[38];
                        case PatternType.LETTER_R:
                            return patterns75[39];
                        case PatternType.LETTER_S:
                            return patterns75[40];
                        case PatternType.LETTER_T:
                            return patterns75[41];
                        case PatternType.LETTER_U:
                            return patterns75[42];
                        case PatternType.LETTER_V:
                            return patterns75[43];
                        case PatternType.LETTER_W:
                            return patterns75[44];
                        case PatternType.LETTER_X:
                            return patterns75[45];
                        case PatternType.LETTER_Y:
                            return patterns75[46];
                        case PatternType.LETTER_Z:
                            return patterns75[47];
                        case PatternType.SMALL_DIAMOND:
                            return patterns75[48];
                        case PatternType.LARGE_DIAMOND:
                            return patterns75[49];
                        case PatternType.SOLID_DIAMOND:
                            return patterns75[50];
                        default:
                            return null;
                    }
                case CardType.BALLS_80:
                    switch (pattern)
                    {
                        case PatternType.ANY_LINE:
                            return patterns80[0];
                        case PatternType.COVER_ALL:
                            return patterns80[1];
                        case PatternType.HORIZONTAL_LINE:
                            return patterns80[2];
                        case PatternType.VERTICAL_LINE:
                            return patterns80[3];
                        case PatternType.DIAGONAL_LINE:
                            return patterns80[4];
                        case PatternType.POSTAGE_STAMP:
                            return patterns80[5];
                        case PatternType.FOUR_CORNERS:
                            return patterns80[6];
                        default:
                            return null;
                    }
                // The 90-ball branch recognises only the _90 pattern values. A plain ANY_LINE
                // passed with BALLS_90 reaches the default and returns null, even though other
                // card types accept it.
                case CardType.BALLS_90:
                    switch (pattern)
                    {
                        case PatternType.ANY_LINE_90:
                            return patterns90[0];
                        case PatternType.ANY_TWO_LINES_90:
                            return patterns90[1];
                        case PatternType.COVER_ALL_90:
                            return patterns90[2];
                        default:
                            return null;
                    }
                // A card type with no branch here also yields null, rather than an exception.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Indexes particles directly with the enum's int value and has no range check. A value
        /// outside 0 to 4 makes the array access throw IndexOutOfRangeException instead of
        /// returning null.
        /// </summary>
        public ParticleSettings LoadParticle(ParticleType type)
        {
            return particles[(int)type];
        }

        /// <summary>
        /// Checks only the upper bound. For example, 20 returns null because the length is 20,
        /// while a negative id fails the array access and throws. Passing a MODEL_ constant always
        /// lands inside the range.
        /// </summary>
        public Model LoadModel(int assetID)
        {
            if (assetID < models.Length)
                return models[assetID];
            return null;
        }

        /// <summary>
        /// Same rule as LoadModel: 47 or more returns null, a negative id throws, and every
        /// TEXTURE_ constant lands on a filled slot.
        /// </summary>
        public Texture2D LoadTexture(int assetID)
        {
            if (assetID < textures.Length)
                return textures[assetID];
            return null;
        }

        /// <summary>
        /// Direct cast into the 16-slot colour array with no bounds check. The InkColor value must
        /// lie between 0 and 15.
        /// </summary>
        public Texture2D LoadColorTexture(InkColor type)
        {
            return colors[(int)type];
        }

        /// <summary>
        /// Direct cast into the 13-slot tables array, so Table values must lie between 0 and 12.
        /// Several results are the same blank instances that LoadTexture returns.
        /// </summary>
        public Texture2D LoadTableTexture(Table type)
        {
            return tables[(int)type];
        }

        /// <summary>
        /// Uses the same index as LoadParticle, so one ParticleType gives a matching settings and
        /// texture pair. Types 0 and 1 return the same frame texture instance.
        /// </summary>
        public Texture2D LoadParticleTexture(ParticleType type)
        {
            return particleTextures[(int)type];
        }

        /// <summary>
        /// Direct cast into the 21-slot marks array with no range check, so MarkType values must
        /// lie between 0 and 20.
        /// </summary>
        public Texture2D LoadMarkTexture(MarkType type)
        {
            return marks[(int)type];
        }

        /// <summary>
        /// Accepts 1 to 90 inclusive, which covers the largest card type, and returns null
        /// otherwise. For example, 0 or 91 gives null. Nothing is cached here, so each call goes to
        /// the text service again.
        /// </summary>
        public Texture2D LoadSpotTexture(int number, Color color)
        {
            if (number <= 90 && number > 0)
            {
                // Concatenating with the empty string turns the number into its decimal text, so
                // 42 is drawn as "42" on a 128 by 128 texture in the colour passed in.
                return text.CreateText(FontType.WHITE_RABBIT, 128, 128, 0.9f, "" + number, true, color, Constants.FONT_OFFSET);
            }
            return null;
        }

        /// <summary>
        /// Does no per-frame work beyond the base component update, because all loading happens in
        /// Initialize.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
