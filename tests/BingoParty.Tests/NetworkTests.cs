using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace BingoParty.Tests
{
    /// <summary>
    /// Net games (jobs 10-12) between two copies of the game in this process, over the loopback on a port
    /// range of these tests' own, and the packet rules GameState rests on.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        // The packets' first bytes.
        static readonly byte Seeds = (byte)NetInfoType.SEED, Bingo = (byte)NetInfoType.BINGO, Table = (byte)NetInfoType.TABLE;
        static readonly byte Request = (byte)NetTableType.REQUEST, SendTables = (byte)NetTableType.SEND,
                             Set = (byte)NetTableType.SET, Full = (byte)NetTableType.FULL, Confirm = (byte)NetTableType.CONFIRM;

        public NetworkTests()
        {
            Environment.SetEnvironmentVariable("XNA_NET_PORT", "31500");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XNA_NET_PORT", null);
        }

        [Fact]
        public void LinkGameHostedOnOneCopyIsFoundJoinedAndPlayedOnTheOther()
        {
            using (Play a = new Play())
            {
                a.ToMainMenu();
                Play b = Second(a);
                try
                {
                    Press(b, "Down A Down Down Down A");
                    b.WaitFor("No games");
                    Press(b, "B");

                    // A: New Link Game, "Bingo", Relaxed, Female caller, advanced patterns; sits at table 1.
                    Press(a, "Down A Down Down A Down A Down Right Down Right Down Down Right A");
                    a.WaitFor("Choose Table");
                    Press(a, "A");
                    GameState host = (GameState)Top(a);

                    Press(b, "A");
                    string found = b.WaitFor("1 Player");
                    NetworkSessionProperties p = host.session.SessionProperties;
                    Assert.Contains(Parlor.GetParlorType((ParlorType)p[6].Value) + Parlor.GetParlorName((ParlorName)p[7].Value), found);
                    foreach (string shown in new[] { "Bingo (75 Ball)", "Relaxed", "Female Caller", "Adv. Patterns", "Speed" })
                    {
                        Assert.Contains(shown, found);
                    }
                    Press(b, "A Right A");
                    b.WaitFor("Choose Table");
                    Press(b, "A");
                    GameState guest = (GameState)Top(b);

                    // One game: the host's SEED gave the newcomer its pattern and calls; both sit at table 1,
                    // and A's Switch Table lists both gamers there.
                    Until(b, () => guest.tableID[0].Count == 2 && host.tableID[0].Count == 2);
                    Assert.Equal(Get<PatternType>(host, "currentPatternType"), Get<PatternType>(guest, "currentPatternType"));
                    Assert.Equal(Get<Scoreboard>(host, "board").seed, Get<Scoreboard>(guest, "board").seed);
                    Assert.Equal(2, Get<Card[]>(guest, "card").Length);
                    Press(a, "Start Down A");
                    Assert.Equal(2, Get<List<Gamer>>(host.tableMenu, "gamers").Count);

                    // A real bingo on B: every ball called and every spot marked; its winner shows on both.
                    Array.Fill(Get<Scoreboard>(guest, "board").balls, true);
                    foreach (Card card in Get<Card[]>(guest, "card")) Array.Fill(card.marks, true);
                    Press(b, "Y");
                    Until(b, () => host.winners.Count == 1);
                    Assert.Equal(guest.winners, host.winners);

                    // The host leaves: B is back in the menus.
                    Press(a, "B Down Down Down Down A");
                    Until(b, () => !(Top(b) is GameState));
                    Assert.True(host.session.IsDisposed);
                }
                finally
                {
                    EndGames(a, b);
                }
            }
        }

        [Fact]
        public void LiveGameNeedsTheFullGameThenHostsFriendsOnlyAndIsJoinedOnTheOtherCopy()
        {
            using (Play a = new Play())
            {
                a.ToMainMenu();
                Press(a, "Down A A");
                a.WaitFor("Want More?");
                Press(a, "B Down A");
                a.WaitFor("Want More?");
                Play.SetPaid(true);
                Play b = null;
                try
                {
                    // Bought: the purchase screen gives way; New Live Game, "Fire", Friends Only.
                    Press(a, "Up A Down Down A Down Down Down Down Right");
                    a.WaitFor("< Friends Only >");
                    Press(a, "A");
                    a.WaitFor("Choose Table");
                    GameState host = (GameState)Top(a);
                    Assert.Equal(NetworkSessionType.PlayerMatch, host.session.SessionType);

                    // Another gamer's search lists it with no open public slot (Join Live Game refuses it) ...
                    IAsyncResult search = NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, 1, null, null, null);
                    AvailableNetworkSession found = Assert.Single(NetworkSession.EndFind(search));
                    Assert.Equal(0, found.OpenPublicGamerSlots);
                    Assert.Equal((int)CardType.BALLS_80, found.SessionProperties[0]);

                    // ... and a friend on the other copy joins it through the cards menu.
                    b = Second(a);
                    StateManager manager = Get<StateManager>(b.Game, "state");
                    manager.Push(new FindCardState(manager, found));
                    Press(b, "A");
                    Until(b, () => Top(b) is GameState);
                    GameState guest = (GameState)Top(b);
                    Until(b, () => Get<Scoreboard>(guest, "board").seed == Get<Scoreboard>(host, "board").seed);
                    Assert.Equal(NetworkSessionType.PlayerMatch, guest.session.SessionType);
                }
                finally
                {
                    EndGames(a, b);
                }
            }
        }

        [Fact]
        public void InviteLeavesTheGameAsksForTheSaveBuysFirstThenJoinsTheInvitingGame()
        {
            using (Play p = new Play())
            {
                p.ToMainMenu();
                Press(p, "A Down A A");
                p.WaitFor("Choose Table");
                NetworkSession local = ((GameState)Top(p)).session;
                Side inviting = new Side(NetworkSession.Create(NetworkSessionType.SystemLink, Gamer.SignedInGamers, 31, 0, Settings()));
                try
                {
                    Press(p, "invite");
                    p.WaitFor("storage: " + p.Storage);
                    p.WaitFor("Want More?");
                    Assert.True(local.IsDisposed);

                    Play.SetPaid(true);
                    p.WaitFor("Join Game");
                    Press(p, "A");
                    Until(p, () => Top(p) is GameState);
                    Assert.Equal(new[] { Table, Request }, inviting.Next(p));
                }
                finally
                {
                    inviting.Session.Dispose();
                    EndGames(p);
                }
            }
        }

        [Fact]
        public void HostGameStateSeedsANewcomerAndAnswersItsTableRequestsBingoAndLeaving()
        {
            using (Play p = new Play())
            {
                p.ToMainMenu();
                GameState host = Push(p, NetworkSession.Create(NetworkSessionType.SystemLink, Gamer.SignedInGamers, 31, 0, Settings()));
                Side peer = null;
                try
                {
                    Press(p, "Down A");
                    Until(p, () => host.currentTable == 1);
                    byte hostId = host.tableID[1][0];

                    peer = new Side(NetworkSession.JoinInvited(Gamer.SignedInGamers));
                    byte me = peer.Gamer.Id;
                    byte[] seed = peer.Next(p);
                    Assert.Equal(new[] { Seeds, (byte)Get<PatternType>(host, "currentPatternType") }, seed[0..2]);
                    Assert.Equal(Get<Scoreboard>(host, "board").seed, BitConverter.ToInt32(seed, 2));

                    peer.Send(Table, Request);
                    Assert.Equal(new byte[] { Table, SendTables, me, 0, 1, hostId, 0, 0, 0, 0 }, peer.Next(p));
                    peer.Send(Table, Set, 1);
                    Assert.Equal(new byte[] { Table, Confirm, 1, me }, peer.Next(p));
                    Assert.Equal(new[] { hostId, me }, host.tableID[1]);
                    peer.Send(Table, Set, 6);
                    Assert.Equal(new[] { Table, Full, me }, peer.Next(p));

                    peer.Send(Bingo);
                    Until(p, () => host.winners.Count == 1);

                    peer.Session.Dispose();
                    Until(p, () => host.gamers.Count == 1);
                    Assert.Equal(new[] { hostId }, host.tableID[1]);
                }
                finally
                {
                    if (peer != null) peer.Session.Dispose();
                    EndGames(p);
                }
            }
        }

        [Fact]
        public void GuestGameStateTakesTheHostsSeedTablesAndBingoAndEndsWithTheSession()
        {
            using (Play p = new Play())
            {
                p.ToMainMenu();
                Side host = new Side(NetworkSession.Create(NetworkSessionType.SystemLink, Gamer.SignedInGamers, 31, 0, Settings()));
                try
                {
                    GameState guest = Push(p, NetworkSession.JoinInvited(Gamer.SignedInGamers));
                    Scoreboard board = Get<Scoreboard>(guest, "board");
                    byte me = Get<LocalNetworkGamer>(guest, "currentGamer").Id;
                    byte hostId = host.Gamer.Id;
                    Assert.Equal(new[] { Table, Request }, host.Next(p));

                    // A newcomer takes the host's game; one whose game runs keeps it.
                    host.Send(Seed(PatternType.COVER_ALL, 1234, 5));
                    host.Send(Seed(PatternType.ANY_LINE, 99, 0));
                    // The tables sent to it are taken; those sent to another gamer are passed over.
                    host.Send(Table, SendTables, me, 1, hostId, 0, 0, 0, 0, 0);
                    host.Send(Table, SendTables, (byte)(me + 1), 0, 0, 0, 0, 0, 1, hostId);
                    host.Send(Bingo);
                    Until(p, () => guest.winners.Count == 1);
                    Assert.Equal(PatternType.COVER_ALL, Get<PatternType>(guest, "currentPatternType"));
                    Assert.Equal(1234, board.seed);
                    Assert.Equal(5, board.callIndex);
                    Assert.Equal(new[] { hostId }, guest.tableID[0]);
                    Assert.Empty(guest.tableID[5]);

                    // A table asked for: the host may refuse it (FULL) or give it (CONFIRM).
                    Press(p, "A");
                    Assert.Equal(new byte[] { Table, Set, 0 }, host.Next(p));
                    host.Send(Table, Full, me);
                    p.WaitFor("message: Error: Could not join table");
                    p.Type("0");
                    Assert.Equal(-1, guest.currentTable);
                    Press(p, "A");
                    Assert.Equal(new byte[] { Table, Set, 0 }, host.Next(p));
                    host.Send(Table, Confirm, 0, me);
                    Until(p, () => guest.currentTable == 0);
                    Assert.Equal(new[] { hostId, me }, guest.tableID[0]);

                    host.Session.Dispose();
                    Until(p, () => !(Top(p) is GameState));
                }
                finally
                {
                    host.Session.Dispose();
                    EndGames(p);
                }
            }
        }

        /// <summary>A 75-ball game's settings as CreateGameState sets them (Casual, male caller, 5 seconds, normal patterns).</summary>
        static NetworkSessionProperties Settings()
        {
            NetworkSessionProperties settings = new NetworkSessionProperties();
            settings[0] = (int)CardType.BALLS_75;
            settings[1] = (int)Atmosphere.CASUAL;
            settings[2] = (int)CallerType.MALE;
            settings[3] = (int)CallSpeed.FIVE_SECONDS;
            settings[4] = (int)PatternList.NORMAL;
            settings[6] = 0;
            settings[7] = 0;
            return settings;
        }

        /// <summary>A host's SEED packet: pattern, seed, numbers called so far, time into the call.</summary>
        static byte[] Seed(PatternType pattern, int seed, int called)
        {
            byte[] packet = new byte[12];
            packet[0] = Seeds;
            packet[1] = (byte)pattern;
            BitConverter.TryWriteBytes(new Span<byte>(packet, 2, 4), seed);
            BitConverter.TryWriteBytes(new Span<byte>(packet, 6, 4), called);
            return packet;
        }

        /// <summary>Opens a game on the session on top of the copy's states, as the menus do.</summary>
        static GameState Push(Play play, NetworkSession session)
        {
            StateManager manager = Get<StateManager>(play.Game, "state");
            GameState game = new GameState(manager, session, CardCount.ONE_CARD);
            manager.Push(game);
            return game;
        }

        /// <summary>A second copy beside the first, at its main menu with a save of its own.</summary>
        static Play Second(Play a)
        {
            Play b = new Play();
            a.Partner = b;
            b.Partner = a;
            b.ToMainMenu();
            return b;
        }

        /// <summary>Ends the sessions still open, so that no later test finds them.</summary>
        static void EndGames(params Play[] plays)
        {
            foreach (Play play in plays)
            {
                if (play == null) continue;
                GameState game = Top(play) as GameState;
                if (game != null) game.session.Dispose();
            }
        }

        /// <summary>Types the words, each once the menu on top has turned in (it takes no word while turning).</summary>
        static void Press(Play play, string words)
        {
            foreach (string word in words.Split(' '))
            {
                while (Menu(play) != null && Get<Stopwatch>(Menu(play), "menuTimer").IsRunning) play.Run(0.02);
                play.Type(word);
            }
        }

        /// <summary>The menu that takes the pad: the state on top, or a game's table or pause menu.</summary>
        static BaseMenuState Menu(Play play)
        {
            GameState game = Top(play) as GameState;
            if (game == null) return Top(play) as BaseMenuState;
            if (game.tableMenu.isActive) return game.tableMenu;
            return game.pauseMenu.isActive ? game.pauseMenu : null;
        }

        /// <summary>Plays on until the condition holds.</summary>
        static void Until(Play play, Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "the condition did not come true in time");
                play.Run(0.05);
            }
        }

        /// <summary>The state on top of the game's state stack.</summary>
        static BaseState Top(Play play)
        {
            List<BaseState> states = Get<List<BaseState>>(Get<StateManager>(play.Game, "state"), "stateList");
            return states[states.Count - 1];
        }

        static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
        /// <summary>A session of the test's own beside the game's: sends packets and reads the others' packets.</summary>
        sealed class Side
        {
            public readonly NetworkSession Session;
            public LocalNetworkGamer Gamer;
            readonly PacketWriter writer = new PacketWriter();
            readonly PacketReader reader = new PacketReader();

            public Side(NetworkSession session)
            {
                Session = session;
                session.GamerJoined += (sender, e) => { if (e.Gamer.IsLocal) Gamer = (LocalNetworkGamer)e.Gamer; };
            }

            public void Send(params byte[] packet)
            {
                writer.Write(packet);
                Gamer.SendData(writer, SendDataOptions.ReliableInOrder);
            }

            /// <summary>The next packet from another gamer, playing the game meanwhile.</summary>
            public byte[] Next(Play play)
            {
                DateTime end = DateTime.Now.AddSeconds(10);
                while (true)
                {
                    Session.Update();
                    while (Gamer.IsDataAvailable)
                    {
                        NetworkGamer sender;
                        int length = Gamer.ReceiveData(reader, out sender);
                        byte[] packet = reader.ReadBytes(length);
                        if (!sender.IsLocal) return packet;
                    }
                    Assert.True(DateTime.Now < end, "no packet came");
                    play.Run(0.05);
                }
            }
        }
    }
}
