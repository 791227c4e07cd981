/*
 * Drives Game1 through Play by typing pad words and waiting for the lines it writes. These tests
 * cover the save-file boxes, main menu, options, stats, unlocks, purchase and sign-out, then call
 * the ProfileManager service directly through IProfileInterface. A save is an XML-serialized
 * Profile at storage/BingoParty/gamertag.xml. StartWithSave writes one before the game starts, so
 * a test can begin with chosen counts, and ReadSave reads back what the game saved. Each test
 * holds its Play in a using block, whose Dispose puts trial mode back, closes the guide and signs
 * out, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace BingoParty.Tests
{
    /// <summary>Jobs 2, 3, 6, 7, 8, 13 and 14 played through Game1, then ProfileManager's rules.</summary>
    public class ProfileTests
    {
        /// <summary>
        /// Falls back to "Player1" when XNA_GAMERTAG is unset; it must name the gamer the game
        /// signs in, because the save file name and the "signed in:" and "marketplace:" lines are
        /// matched against it.
        /// </summary>
        static readonly string Gamertag = Environment.GetEnvironmentVariable("XNA_GAMERTAG") ?? "Player1";

        /// <summary>A profile as a fresh save holds it: the items at threshold 0 unlocked.</summary>
        static Profile Fresh()
        {
            Profile profile = new Profile();
            // Each count is how many items of that kind are unlocked: three marks, two tables,
            // three inks and one frame, the same lists the threshold test finds before any stat is
            // counted.
            profile.unlockedMark = 3;
            profile.unlockedTable = 2;
            profile.unlockedInk = 3;
            profile.unlockedFrame = 1;
            return profile;
        }

        static string SaveFile(Play play)
        {
            // The same folder and name that StartWithSave writes, so a test can read the file the
            // game saved.
            return Path.Combine(play.Storage, "BingoParty", Gamertag + ".xml");
        }

        static Profile ReadSave(Play play)
        {
            // File.OpenRead throws if the game has written no save, which fails the test.
            using (FileStream stream = File.OpenRead(SaveFile(play)))
            {
                return (Profile)new XmlSerializer(typeof(Profile)).Deserialize(stream);
            }
        }

        /// <summary>Starts a game whose storage folder already holds this save; plays to the main menu.</summary>
        static Play StartWithSave(Profile profile)
        {
            // A new temp folder per game, so no other test's save is found.
            string storage = Directory.CreateTempSubdirectory("bingo").FullName;
            // File.Create does not create folders, so the BingoParty folder is made first.
            Directory.CreateDirectory(Path.Combine(storage, "BingoParty"));
            using (FileStream stream = File.Create(Path.Combine(storage, "BingoParty", Gamertag + ".xml")))
            {
                new XmlSerializer(typeof(Profile)).Serialize(stream, profile);
            }

            // Play sets XNA_STORAGE to this folder before constructing Game1, so the game finds
            // the save on its first load.
            Play play = new Play(storage);
            play.WaitFor("screen: Press Start", 15);
            // The first Start signs the gamer in and the second goes on, as the job 2 test shows
            // step by step.
            play.Type("Start", "Start");
            play.WaitFor("Local Game");      // a save that did not load would stop at "No Save File Found"
            return play;
        }

        /// <summary>Types words into menus, letting each menu turn in before the next word.</summary>
        static void Go(Play play, params string[] words)
        {
            foreach (string word in words)
            {
                // With Type's own half second after each word, every word gets about 0.8 s of
                // frames before the next.
                play.Run(0.3);
                play.Type(word);
            }
        }

        // Job 2: the save-file boxes; "Create new save file" is taken by ToMainMenu in the tests below.
        [Fact]
        public void WithNoUsableStorageTheSaveBoxesCancelOrContinueWithoutSaving()
        {
            string file = Path.GetTempFileName();      // a device folder that cannot be created
            // With a storage path given, Play does not create the folder, so the device folder
            // stays impossible to create.
            using (Play play = new Play(Path.Combine(file, "store")))
            {
                play.WaitFor("screen: Press Start", 15);
                play.Type("Start");
                play.WaitFor("signed in: " + Gamertag);
                play.Type("Start");
                play.WaitFor("message: No Save File Found");
                // Choice 2 on the save-file box goes back to Press Start; choice 0 below tries to
                // make a save, fails on this storage, and the No Storage Device box's choice 0
                // goes on to the main menu without saving.
                play.Type("2");
                play.WaitFor("screen: Press Start");

                // One Start now reaches the box; the sign-in step seen on the first pass does not
                // come again.
                play.Type("Start");
                play.WaitFor("message: No Save File Found");
                play.Type("0");
                play.WaitFor("message: No Storage Device");
                play.Type("0");
                play.WaitFor("Local Game");
            }
        }

        // Job 3
        [Fact]
        public void MainMenuOffersTheSixChoicesAndNewPlayerGoesBackToPressStart()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // B on the main menu is New Player, which leaves for Press Start.
                Go(play, "B");
                play.WaitFor("screen: Press Start");
                play.Type("Start");
                // A "storage:" line is expected before the menu shows again.
                play.WaitFor("storage: ");
                // The six main-menu choices, written on one line separated by " | ".
                play.WaitFor("Local Game | Net Game | Options | Stats | How to Play | Buy / Exit");
            }
        }

        // Job 6
        [Fact]
        public void OptionsChosenAreSavedInTheStorageFolder()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // ToMainMenu's choice 0 writes the save file before any option is changed.
                Assert.True(File.Exists(SaveFile(play)));
                // Down, Down, A opens Options; each Right steps one row on by one place, mark X to
                // O, ink Red to Blue and table to Solid Purple, with the frame left at Chase, as
                // the WaitFor below shows.
                Go(play, "Down", "Down", "A", "Right", "Down", "Right", "Down", "Right", "A");
                play.WaitFor("< O > | < Blue > | < Solid Purple > | < Chase > | Save & Exit");
                Go(play, "A");
                play.WaitFor("Local Game");

                // Read after Save & Exit has taken the game back to the main menu; Solid Purple is
                // stored as BLANK_PURPLE.
                Profile saved = ReadSave(play);
                Assert.Equal(MarkType.MARK_O, saved.markType);
                Assert.Equal(InkColor.BLUE, saved.inkColor);
                Assert.Equal(Table.BLANK_PURPLE, saved.tableType);
            }
        }

        // Job 7
        [Fact]
        public void StatsShowTheSavedCounts()
        {
            Profile profile = Fresh();
            profile.gamesWon75 = 2;
            profile.gamesPlayed75 = 7;
            profile.gamesPlayed80 = 4;
            profile.gamesMiscalled = 3;
            profile.fireballs = 1;
            profile.cardsPlayed = 30;
            using (Play play = StartWithSave(profile))
            {
                // Stats is the fourth main-menu choice.
                Go(play, "Down", "Down", "Down", "A");
                string stats = play.WaitFor("Player Stats");
                // Columns run 30, 75, 80 and 90 ball games, so gamesWon75 = 2 is the second
                // number.
                Assert.Contains("Won 0 2 0 0", stats);
                // Played runs 0 / 7 / 4 / 0 by game type, then miscalled 3, fireballs 1 and cards
                // 30.
                Assert.Contains("/ Played / 0 / 7 / 4 / 0 3 1 30", stats);
            }
        }

        // Job 8: a Live game counts, crosses the fifth-game threshold, shows it and saves it.
        [Fact]
        public void LiveGameCountsUnlocksTheNextMarkAndSavesIt()
        {
            Profile profile = Fresh();
            // One game short of the fourth mark's threshold, so the single Live game below crosses
            // it.
            profile.gamesPlayed75 = Constants.UNLOCKABLE_MARK[3] - 1;
            using (Play play = StartWithSave(profile))
            {
                // Full game for this test; Play.Dispose sets trial back.
                Play.SetPaid(true);
                Go(play, "Down", "A", "A", "Down", "A", "A");   // Net Game, New Live Game, "Bingo", New Game
                // The unlock shows at table choice, so the game is counted when it starts.
                play.WaitFor("Choose Table | Table 1 | Table 2 | Table 3 | Table 4 | Table 5 | Table 6 | New Mark  Unlocked");

                Profile saved = ReadSave(play);
                // The threshold count reached the save, with the fourth mark unlocked and one card
                // played from zero.
                Assert.Equal(Constants.UNLOCKABLE_MARK[3], saved.gamesPlayed75);
                Assert.Equal(4, saved.unlockedMark);
                Assert.Equal(1, saved.cardsPlayed);

                // End the Live session, so that no later test finds it.
                object states = typeof(Game1).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play.Game);
                // Game1's private state is a StateManager whose stateList ends with the GameState
                // just pushed; disposing its session ends Live, since every test shares one
                // process.
                List<BaseState> list = (List<BaseState>)typeof(StateManager).GetField("stateList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(states);
                ((GameState)list[list.Count - 1]).session.Dispose();
            }
        }

        // Job 13, trial: a locked choice opens the purchase screen; the marketplace sells nothing; Exit quits.
        [Fact]
        public void TrialPurchaseOpensTheMarketplaceAndExitQuits()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // In trial, "Rat" on Local Game is locked and opens the Want More? purchase
                // screen.
                Go(play, "A", "A");                              // Local Game, "Rat"
                play.WaitFor("Want More?");
                Go(play, "A");
                // After half a second in the marketplace the game is still a trial, since nothing
                // is sold.
                play.WaitFor("marketplace: " + Gamertag);
                play.Run(0.5);
                Assert.True(Guide.IsTrialMode);
                Assert.False(play.Exited);
                // Down, A picks Exit on the purchase screen.
                Go(play, "Down", "A");
                play.Run(0.5);
                Assert.True(play.Exited);
            }
        }

        // Job 13, bought: Buy / Exit's purchase screen closes once the game is paid; Exit then quits.
        [Fact]
        public void OnceBoughtTheMainMenuOffersExitAndExitQuits()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // Up from Local Game wraps to Buy / Exit, the last choice.
                Go(play, "Up", "A");
                play.WaitFor("Want More?");
                // Paying while the purchase screen is open closes it, and the menu's last choice
                // becomes Exit.
                Play.SetPaid(true);
                play.WaitFor("How to Play | Exit");
                Assert.False(play.Exited);
                // The cursor is still on the last choice, now Exit.
                Go(play, "A");
                play.Run(0.5);
                Assert.True(play.Exited);
            }
        }

        // Job 14
        [Fact]
        public void SigningOutReturnsToPressStart()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // Opens Options, then signs out from inside it.
                Go(play, "Down", "Down", "A");
                play.WaitFor("Save & Exit");
                play.Type("signout");
                play.WaitFor("screen: Press Start");
                play.Type("Start");
                // One Start signs the gamer in again.
                play.WaitFor("signed in: " + Gamertag);
            }
        }

        #region ProfileManager's rules

        /// <summary>A started Game1's ProfileManager, a signed-in gamer and the storage device.</summary>
        sealed class Rules : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so Game1 already exists and has
            /// played one frame when the service is fetched.
            /// </summary>
            public readonly Play Play = new Play();
            public readonly IProfileInterface Profile;
            public readonly SignedInGamer Gamer;
            public readonly StorageDevice Device;

            public Rules()
            {
                // The ProfileManager is reached as the IProfileInterface service Game1 registers.
                Profile = (IProfileInterface)Play.Game.Services.GetService(typeof(IProfileInterface));
                Guide.ShowSignIn(1, false);
                Gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[PlayerIndex.One];
                // Begin and End in a row give the device at once.
                Device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
                Play.Run(0.05);
            }

            public void Dispose()
            {
                Play.Dispose();
            }
        }

        [Fact]
        public void SavedProfileLoadsBackAndWithoutADeviceNothingIsWritten()
        {
            using (Rules rules = new Rules())
            {
                IProfileInterface profile = rules.Profile;
                // False while no save file exists.
                Assert.False(profile.LoadProfile(rules.Gamer, rules.Device));     // no save yet
                Assert.True(profile.NewProfile(rules.Gamer, rules.Device));
                Assert.True(File.Exists(SaveFile(rules.Play)));

                profile.SetCurrentMark(MarkType.MARK_SCRIBBLE);
                profile.SetCurrentInkColor(InkColor.GREEN);
                profile.SetCurrentTable(Table.BLANK_PURPLE);
                // Counts only 80-ball games up to the fourth mark's threshold.
                for (int x = 0; x < Constants.UNLOCKABLE_MARK[3]; x++) profile.IncrementProfileStat(StatType.GAMES_PLAYED_80);
                Assert.True(profile.SaveProfile());

                // Loading with no device returns false and leaves a fresh profile, so the count
                // reads 0.
                Assert.False(profile.LoadProfile(rules.Gamer, null));
                Assert.Equal(0, profile.GetProfileStat(StatType.GAMES_PLAYED_80));
                Assert.True(profile.LoadProfile(rules.Gamer, rules.Device));
                Assert.Same(rules.Gamer, profile.CurrentPlayer());
                Assert.Equal(MarkType.MARK_SCRIBBLE, profile.GetCurrentMark().type);
                Assert.Equal(InkColor.GREEN, profile.GetCurrentInkColor());
                Assert.Equal(Table.BLANK_PURPLE, profile.GetCurrentTable());
                Assert.Equal(Constants.UNLOCKABLE_MARK[3], profile.GetProfileStat(StatType.GAMES_PLAYED_80));
                // Three fresh marks plus the one the 80-ball games unlocked.
                Assert.Equal(4, profile.GetUnlockedMarks().Count);

                // Played without a device: saving succeeds and writes nothing.
                profile.LoadProfile(rules.Gamer, null);
                profile.IncrementProfileStat(StatType.CARDS_PLAYED);
                Assert.True(profile.SaveProfile());
                Assert.Equal(0, ReadSave(rules.Play).cardsPlayed);
            }
        }

        [Fact]
        public void UnreadableSaveLoadsAsNoSaveAndUnwritableSaveFails()
        {
            using (Rules rules = new Rules())
            {
                IProfileInterface profile = rules.Profile;
                Assert.True(profile.NewProfile(rules.Gamer, rules.Device));
                // Text that does not deserialize loads as no save, leaving the fresh three marks.
                File.WriteAllText(SaveFile(rules.Play), "not a profile");
                Assert.False(profile.LoadProfile(rules.Gamer, rules.Device));
                Assert.Equal(3, profile.GetUnlockedMarks().Count);

                File.Delete(SaveFile(rules.Play));
                // A folder at the save path makes writing fail, so both saving and creating a save
                // return false.
                Directory.CreateDirectory(SaveFile(rules.Play));
                Assert.False(profile.SaveProfile());
                Assert.False(profile.NewProfile(rules.Gamer, rules.Device));
            }
        }

        /// <summary>Counts up to the threshold: no unlock before it, an unlock exactly at it.</summary>
        static void Cross(IProfileInterface profile, StatType type, int threshold)
        {
            // x is the value each increment reaches: from 5 toward 8, the steps to 6 and 7 must
            // unlock nothing and the step to 8 must unlock; a stat already at or past the
            // threshold skips the loop, and its single increment must unlock.
            for (int x = profile.GetProfileStat(type) + 1; x < threshold; x++)
            {
                Assert.False(profile.IncrementProfileStat(type), type + " " + x);
            }
            Assert.True(profile.IncrementProfileStat(type), type + " " + threshold);
        }

        [Fact]
        public void CrossingAThresholdUnlocksTheNextItemInEnumOrder()
        {
            using (Rules rules = new Rules())
            {
                IProfileInterface profile = rules.Profile;
                profile.LoadProfile(rules.Gamer, null);

                // Threshold 0: unlocked from the start.
                Assert.Equal(new[] { MarkType.MARK_X, MarkType.MARK_O, MarkType.MARK_SCRIBBLE }, profile.GetUnlockedMarks().ConvertAll(m => m.type));
                Assert.Equal(new List<Table> { Table.STAINED_GLASS, Table.BLANK_PURPLE }, profile.GetUnlockedTables());
                Assert.Equal(new List<InkColor> { InkColor.RED, InkColor.BLUE, InkColor.GREEN }, profile.GetUnlockedInkColors());
                Assert.Equal(new List<ParticleType> { ParticleType.CHASE }, profile.GetUnlockedFrames());

                // Marks by games played of every type together, tables by cards, inks by games won, frames by fireballs.
                profile.IncrementProfileStat(StatType.GAMES_PLAYED_30);
                profile.IncrementProfileStat(StatType.GAMES_PLAYED_90);
                // Marks count games of every type together, so with one 30-ball and one 90-ball
                // game already counted, 75-ball games need two fewer.
                Cross(profile, StatType.GAMES_PLAYED_75, Constants.UNLOCKABLE_MARK[3] - 2);
                Assert.Equal(MarkType.MARK_STAMP, profile.GetUnlockedMarks()[3].type);
                Cross(profile, StatType.GAMES_PLAYED_75, Constants.UNLOCKABLE_MARK[4] - 2);
                Assert.Equal(MarkType.MARK_DISC, profile.GetUnlockedMarks()[4].type);

                Cross(profile, StatType.CARDS_PLAYED, Constants.UNLOCKABLE_TABLE[2]);
                Assert.Equal(Table.BLANK_GREEN, profile.GetUnlockedTables()[2]);

                // Wins also count across types: one 80-ball win means 30-ball wins need one fewer.
                profile.IncrementProfileStat(StatType.GAMES_WON_80);
                Cross(profile, StatType.GAMES_WON_30, Constants.UNLOCKABLE_INK[3] - 1);
                Assert.Equal(InkColor.CYAN, profile.GetUnlockedInkColors()[3]);

                Cross(profile, StatType.FIREBALLS, Constants.UNLOCKABLE_FIREBALL);
                Assert.Equal(ParticleType.GLOW, profile.GetUnlockedFrames()[1]);

                // Miscalled games unlock nothing, leaving five marks, three tables and four inks.
                Assert.False(profile.IncrementProfileStat(StatType.GAMES_MISCALLED));
                Assert.Equal(5, profile.GetUnlockedMarks().Count);
                Assert.Equal(3, profile.GetUnlockedTables().Count);
                Assert.Equal(4, profile.GetUnlockedInkColors().Count);
            }
        }

        #endregion // ProfileManager's rules
    }
}
