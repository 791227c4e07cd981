using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace BingoParty.Tests
{
    /// <summary>Local games (job 4), the pause menu in a game (job 5) and How to Play (job 9).</summary>
    public class LocalGameTests
    {
        const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>The game being played (the state under the menus).</summary>
        static GameState Table(Play play)
        {
            object states = typeof(Game1).GetField("state", Field).GetValue(play.Game);
            List<BaseState> list = (List<BaseState>)typeof(StateManager).GetField("stateList", Field).GetValue(states);
            return list.OfType<GameState>().Last();
        }

        static T Get<T>(GameState game, string name)
        {
            return (T)typeof(GameState).GetField(name, Field).GetValue(game);
        }

        /// <summary>Types words a second apart: a menu that has just opened takes no input while it slides in.</summary>
        static void Press(Play play, params string[] words)
        {
            foreach (string word in words)
            {
                play.Type(word);
                play.Run(0.5);
            }
        }

        /// <summary>Waits for a line, then lets the screen settle so that the next word isn't lost in its transition.</summary>
        static void See(Play play, string text)
        {
            play.WaitFor(text);
            play.Run(0.5);
        }

        /// <summary>Plays on to the next call and returns its cues: the letter (null if none) and the number.</summary>
        static string[] NextCall(Play play)
        {
            string letter = null;
            while (true)
            {
                string cue = play.WaitFor("sound: ", 12).Substring(7);
                if (Regex.IsMatch(cue, "^[A-Z]$")) letter = cue;
                else if (Regex.IsMatch(cue, "^[0-9]+$")) return new[] { letter, cue };
            }
        }

        [Fact]
        public void ALocalBingoGameCallsMarksAndWinsWithTheGamertag()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.Run(0.5);
                Press(play, "A", "Down", "A", "A");   // Local Game, "Bingo", New Game: 1 card, Casual, Male, 5 seconds
                See(play, "Choose Table");
                Press(play, "A");
                string gamertag = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                See(play, "Table 6 | " + gamertag);

                GameState game = Table(play);
                Scoreboard board = Get<Scoreboard>(game, "board");
                Card card = Get<Card[]>(game, "card")[0];
                Pattern pattern = Get<Pattern>(game, "currentPattern");

                // Casual: A marks the spot under the cursor only once it is called (and in the pattern).
                Press(play, "A");
                Assert.True(!card.marks[0] || board.balls[card.spots[0]] && (pattern == null || pattern.spots[0]));

                // The caller says the column's letter, then the number.
                string[] call = NextCall(play);
                int number = int.Parse(call[1]);
                Assert.Equal("BINGO"[(number - 1) / 15].ToString(), call[0]);

                Press(play, "Y");
                play.WaitFor("No Bingo");

                // With every number of the card called and marked, Y wins; a new round follows the win screen.
                foreach (byte spot in card.spots) board.balls[spot] = true;
                for (int x = 0; x < card.marks.Length; x++) card.marks[x] = true;
                Press(play, "Y");
                play.WaitFor("sound: Winner");
                play.WaitFor("Winners | " + gamertag);
                play.WaitFor("sound: Eyesdown");
            }
        }

        [Fact]
        public void RatAndHouseAreForTheFullGame()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.Run(0.5);
                Press(play, "A", "A");                // Local Game, "Rat"
                See(play, "Want More?");
                Press(play, "B", "Up", "A");          // "House"
                See(play, "Want More?");

                Play.SetPaid(true);
                Press(play, "B", "A", "A");           // "House", New Game
                See(play, "Choose Table");
                Press(play, "A");
                Assert.Null(NextCall(play)[0]);     // the 90-ball caller says the number alone

                // When every number has been called the round ends with no winner, and a new one starts.
                Scoreboard board = Get<Scoreboard>(Table(play), "board");
                while (!board.GameOver()) board.CallNumber();
                play.WaitFor("sound: Gameover", 20);
                play.WaitFor("No winners");
                See(play, "sound: Eyesdown");

                Press(play, "Start", "Up", "A");      // Leave
                See(play, "Game Type");
                Press(play, "Down", "A", "A");        // "Rat", New Game
                See(play, "Choose Table");
                Press(play, "A");
                string[] call = NextCall(play);
                Assert.Equal("RAT"[(int.Parse(call[1]) - 1) / 10].ToString(), call[0]);
            }
        }

        [Fact]
        public void ThePauseMenuOpensEachEntryAndReturns()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.Run(0.5);
                Press(play, "A", "Down", "A", "A");
                See(play, "Choose Table");
                Press(play, "A");
                play.Run(1);

                Press(play, "Start");
                See(play, "Resume | Switch Table | Options | Stats | Controls | Leave");
                Press(play, "A");                     // Resume
                Press(play, "Start", "Down", "A");    // Switch Table: the gamertag sits at the table chosen
                See(play, "Table 6 | " + Gamer.SignedInGamers[PlayerIndex.One].Gamertag);
                Press(play, "B");
                See(play, "Change current table.");
                Press(play, "Down", "A", "Right");    // Options: the next mark
                See(play, "< O >");
                Press(play, "Up", "A");               // Save & Exit
                See(play, "Change current settings.");
                Assert.Contains("MARK_O", System.IO.File.ReadAllText(System.IO.Directory.GetFiles(play.Storage, "*.xml", System.IO.SearchOption.AllDirectories).Single()));
                Press(play, "Down", "A");             // Stats
                See(play, "Player Stats");
                Press(play, "B", "Down", "A");        // Controls
                Assert.True(Table(play).controlMenu.isActive);
                Press(play, "B", "Down", "A");        // Leave
                play.WaitFor("Game Type");
                Assert.Throws<System.InvalidOperationException>(() => Table(play));
            }
        }

        [Fact]
        public void HowToPlayShowsEachScreenWithItsPages()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.Run(0.5);
                Press(play, "Up", "Up", "A");         // How to Play
                See(play, "| Tutorial | Controls | Basics | Bingo Rules | Credits");
                Press(play, "A");
                See(play, "Welcome to Bingo Party!");
                Press(play, "Y");
                See(play, "use the left and right bumper buttons");
                Press(play, "Back");
                See(play, "Play the tutorial");
                Press(play, "Down", "A");
                See(play, "screen: Controls");
                Press(play, "B", "Down", "A", "Right");
                See(play, "2 / 13");
                Press(play, "B", "Down", "A", "Left");
                See(play, "7 / 7");
                Press(play, "B", "Down", "A");
                See(play, "screen: Credits");
                Press(play, "B", "B");
                play.WaitFor("Local Game");
            }
        }
    }
}
