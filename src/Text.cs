/*
 * Holds the game's on-screen copy as static strings grouped by screen: purchase prompts, tutorial
 * steps, instruction and rules pages with titles, help entries, game type blurbs, game creation
 * hints, network choices, and option and pause descriptions. Line breaks are embedded by hand;
 * FindCardState and OptionSubstate draw some of these strings into 768 by 768 sidebar textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
	/// <summary>
	/// The fields are static but neither const nor readonly, so any code can reassign them at run
	/// time.
	/// </summary>
	public static class Text
	{
        public static string ZOOM_TEXT = "If everything doesn't\nfit on the screen, use the\nleft and right bumper\nbuttons to zoom in or out.";

        /// <summary>
        /// "30 other players" agrees with the 31-player total given in INSTRUCTIONS_1.
        /// </summary>
        public static string PURCHASE_1 = "Purchase Bingo Party\nand start having fun with\nup to 30 other players\nand tons of unlockable\nitems!";
		public static string PURCHASE_2 = "Exit the game.";

		/// <summary>
		/// Tutorial steps are numbered 1 to 14.
		/// </summary>
		public static string TUTORIAL_1 = "Welcome to Bingo Party!\nDuring this tutorial, you will\nlearn the basics of how to\nplay.";
		/// <summary>
		/// Same wording as ZOOM_TEXT, so a change to one does not reach the other.
		/// </summary>
		public static string TUTORIAL_2 = "First, if everything doesn't\nfit on the screen, use the\nleft and right bumper\nbuttons to zoom in or out.";
		public static string TUTORIAL_3 = "Now, let's look at how\nbingo numbers are called.";
		public static string TUTORIAL_4 = "This is the scoreboard.\nAs new numbers are called,\ntheir corresponding lights\nturn on.";
		/// <summary>
		/// Describes the scoreboard lights: the current number flashes, the last called one is red,
		/// all earlier ones yellow.
		/// </summary>
		public static string TUTORIAL_5 = "The current number flashes.\nThe last called number is\nlit in red. All other numbers\nare lit in yellow.";
		public static string TUTORIAL_6 = "The current number and\npattern are shown here.";
		public static string TUTORIAL_7 = "The cards you are playing\nare shown here.";
		public static string TUTORIAL_8 = "To mark your card, move\nthe cursor to the right\nspot and press the (A)\nbutton.";
		public static string TUTORIAL_9 = "To remove a mark, just\npress the (A) button again.";
		public static string TUTORIAL_10 = "To switch cards, use the\nleft and right triggers.";
		public static string TUTORIAL_11 = "Use the (Y) button to call\nbingo for the current card.\nBe sure to have all of the\nright spots marked first.";
		public static string TUTORIAL_12 = "Once per game a fireball is\npulled. There might be a\nsurprise if you win enough\ngames during the fireball...";
        public static string TUTORIAL_13 = "But wait, there's more:\nEarn unlockable items by\nplaying Live games.";
		public static string TUTORIAL_14 = "That's everything you need\nto know. Now, it's time to\nparty, Bingo Party!";

		/// <summary>
		/// Titles pair with INSTRUCTIONS_n by number; 5 and 6 share a title because both pages
		/// cover atmospheres, and 7 to 9 name the three atmospheres that INSTRUCTIONS_7 to 9
		/// describe.
		/// </summary>
		public static string INSTRUCTIONS_TITLE_1 = "Time to Party";
        public static string INSTRUCTIONS_TITLE_2 = "Starting Up";
		public static string INSTRUCTIONS_TITLE_3 = "Game Types";
		public static string INSTRUCTIONS_TITLE_4 = "Cards";
		public static string INSTRUCTIONS_TITLE_5 = "Atmospheres";
		public static string INSTRUCTIONS_TITLE_6 = "Atmospheres";
		public static string INSTRUCTIONS_TITLE_7 = "Casual";
		public static string INSTRUCTIONS_TITLE_8 = "Relaxed";
		public static string INSTRUCTIONS_TITLE_9 = "Strict";
		public static string INSTRUCTIONS_TITLE_10 = "Patterns";
		public static string INSTRUCTIONS_TITLE_11 = "Patterns";
		public static string INSTRUCTIONS_TITLE_12 = "Access";
		public static string INSTRUCTIONS_TITLE_13 = "Unlockables";

        /// <summary>
        /// "Over 50" patterns matches INSTRUCTIONS_11: 8 basic plus 11 plus 32 makes 51.
        /// </summary>
        public static string INSTRUCTIONS_1 = "Enjoy four different types of\nBingo with up to 31 players in\na game. With over 50 different\nwinning patterns and plenty of\nunlockable items, everyone has\nfun with Bingo Party!";
        public static string INSTRUCTIONS_2 = "Starting a game is simple:\nFirst, choose the type of\nbingo game you want to play.\nChange the settings to suit\nyour tastes and begin. It's\njust that simple.";
		/// <summary>
		/// Grid sizes and ball ranges here must stay in step with GAME_30 to GAME_90 and RULES_4 to
		/// RULES_7.
		/// </summary>
		public static string INSTRUCTIONS_3 = "\"Rat\": Played on a 3x3 grid\n    with balls numbered 1-30.\n\"Bingo\": Played on a 5x5 grid\n    with balls numbered 1-75.\n\"Fire\": Played on a 4x4 grid\n    with balls numbered 1-80.\n\"House\": Played on a 9x3 grid\n    with balls numbered 1-90.";
		/// <summary>
		/// Six cards matches the six choices on the FindCardState slider.
		/// </summary>
		public static string INSTRUCTIONS_4 = "Up to six cards can be\nplayed at the same time.";
		public static string INSTRUCTIONS_5 = "The atmosphere of a parlor\ndetermines if the current\npattern is shown on the cards\nand whether or not uncalled\nspots can be marked by\naccident.";
		public static string INSTRUCTIONS_6 = "There are three different\natmospheres to choose from:\n\n      Casual\n      Relaxed\n      Strict";
		public static string INSTRUCTIONS_7 = "Only spots which are part of\nthe winning pattern are shown.\n\nOnly numbers which have\nbeen called may be marked.";
		public static string INSTRUCTIONS_8 = "Only spots which are part of\nthe winning pattern are shown.\n\nAny number, called or\nnot, may be marked.";
		public static string INSTRUCTIONS_9 = "All spots are shown.\n\nAny number, called or not,\nmay be marked.";
		public static string INSTRUCTIONS_10 = "For every type of bingo game,\nwinning patterns are randomly\nselected. In 75 ball bingo, the\nnumber of random patterns\ncan be picked";
		/// <summary>
		/// Totals per setting: Normal 8, Advanced 8 + 11 = 19, All 19 + 32 = 51.
		/// </summary>
		public static string INSTRUCTIONS_11 = "Normal: Only 8 basic patterns\n   are included.\nAdvanced: Basic patterns plus\n   11 new ones are included.\nAll: Advanced patterns plus\n   32 new ones are included.";
		public static string INSTRUCTIONS_12 = "Network games can be either\npublic or private. When public,\nany player may join the game.\nWhen set to \"Friends Only\",\nonly friends and invited\nplayers may join the game.";
        public static string INSTRUCTIONS_13 = "Starting out, only a few\nmarks, ink colors and table\nbackgrounds are available. By\nplaying and winning, more\nitems will be unlocked.";

        /// <summary>
        /// Each RULES_TITLE_n heads the RULES_n page of the same number.
        /// </summary>
        public static string RULES_TITLE_1 = "Basic Rules";
        public static string RULES_TITLE_2 = "Patterns";
        public static string RULES_TITLE_3 = "Game Types";
        public static string RULES_TITLE_4 = "Rat (1-30)";
        public static string RULES_TITLE_5 = "Bingo (1-75)";
        public static string RULES_TITLE_6 = "Fire (1-80)";
        public static string RULES_TITLE_7 = "House (1-90)";

        public static string RULES_1 = "The goal of any bingo game\nis to be the first to match all\nof the numbers in a pattern\non a single card.";
        public static string RULES_2 = "To match a pattern, each\nspot on a card that is part of\nthe pattern must be called\nand then marked.";
        public static string RULES_3 = "Bingo Party includes four\ndifferent types of bingo\ngames. Each follow the\nnormal rules of bingo, but\nhave different sized cards.";
        public static string RULES_4 = "Rat bingo is played on a\n3x3 card. Balls are numbered\nbetween 1 and 30";
        public static string RULES_5 = "Regular bingo is played on a\n5x5 card. Balls are numbered\nbetween 1 and 75";
        public static string RULES_6 = "Fire bingo is played on a\n4x4 card. Balls are numbered\nbetween 1 and 80";
        /// <summary>
        /// The numbers add up: 6 cards times 3 lines times 5 numbers is 90, so each of 1 to 90
        /// appears exactly once.
        /// </summary>
        public static string RULES_7 = "House bingo is played on a\nset of 6 9x3 cards. The 6\ncards contain the numbers\n1-90 once, 5 numbers per\nline.";

		public static string HELP_TUTORIAL = "Play the tutorial for\nnew Bingo Party players.";
		public static string HELP_CONTROLS = "View the controls.";
		public static string HELP_BASICS = "View the basics for\nplaying Bingo Party.";
		public static string HELP_RULES = "View the basic rules.\nfor playing bingo.";
		public static string HELP_CREDITS = "View the game credits.";

        /// <summary>
        /// Each GAME_ suffix is the highest ball number of that game type.
        /// </summary>
        public static string GAME_30 = "Played with 3x3 cards.\nBalls are numbered\n1-30.";
        public static string GAME_75 = "Played with 5x5 cards.\nBalls are numbered\n1-75.";
        public static string GAME_80 = "Played with 4x4 cards.\nBalls are numbered\n1-80.";
        public static string GAME_90 = "Played with 9x3 cards.\nBalls are numbered\n1-90.";

		/// <summary>
		/// Used as the sidebar text of the FindCardState card-count menu.
		/// </summary>
		public static string CREATE_CARDS = "Choose the number of\ncards to play.";
		/// <summary>
		/// A condensed form of INSTRUCTIONS_7 to 9; a change to the atmosphere rules touches both.
		/// </summary>
		public static string CREATE_ATMOSPHERE = "       Atmosphere\nCasual: pattern shown,\n   called spots markable.\nRelaxed: pattern shown,\n   all spots markable.\nStrict: no pattern shown,\n   all spots markable.";
		public static string CREATE_CALLER_TYPE = "Choose the type of\ncaller voice.";
        public static string CREATE_CALLING_SPEED = "Choose the number of\nseconds before calling\neach new ball.";
        public static string CREATE_TYPE = "Choose the pattern\nselection.";
		public static string CREATE_PRIVATE = "    Availability\n\nPublic: anyone may\njoin the game.\n\nFriends Only: only\nfriends may join\nthe game.";

		public static string NETWORK_LIVE = "Create a new Live\ngame.";
		public static string NETWORK_JOIN_LIVE = "Join an existing\nLive game.";
		public static string NETWORK_LINK = "Create a new system\nlink game.";
		public static string NETWORK_JOIN_LINK = "Join an existing system\nlink game.";

		/// <summary>
		/// OPTION_ strings go into the OptionSubstate sidebar in this order, matching its rows 0 to
		/// 4: mark, color, table, frame, save.
		/// </summary>
		public static string OPTION_MARK = "Select a marker.";
		public static string OPTION_COLOR = "Select an ink color.";
		public static string OPTION_TABLE = "Select a table\nbackground image.";
		public static string OPTION_FRAME = "Select a card outline.";
		public static string OPTION_SAVE = "Save settings and\nexit menu.";

        /// <summary>
        /// One line of description per pause menu entry, from resume to quit.
        /// </summary>
        public static string PAUSE_RESUME = "Return to game.";
        public static string PAUSE_TABLE = "Change current table.";
        public static string PAUSE_OPTIONS = "Change current settings.";
        public static string PAUSE_STATS = "View network game\nstatistics.";
        public static string PAUSE_CONTROLS = "View the controls.";
        public static string PAUSE_QUIT = "Leave the current\ngame and return to\nthe main menu.";
	}
}
