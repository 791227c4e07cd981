using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

// The stand-in's pad, guide and signed-in gamer are one per process, as on the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BingoParty.Tests
{
    /// <summary>
    /// Plays Game1 as a player would: frames run in real time, pad words are typed into the
    /// stand-in's input, and the screen:, sound: and message: lines it writes are read back.
    /// </summary>
    public sealed class Play : IDisposable
    {
        static readonly Output output = new Output();

        public readonly Game1 Game;
        public readonly string Storage;

        /// <summary>A second game on this machine, played frame for frame beside this one.</summary>
        public Play Partner;

        /// <summary>Output lines already read by WaitFor.</summary>
        int seen;

        public Play(string storage = null)
        {
            Storage = storage ?? Directory.CreateTempSubdirectory("bingo").FullName;
            Environment.SetEnvironmentVariable("XNA_STORAGE", Storage);
            seen = output.Count;
            Game = new Game1();
            Game.RunOneFrame();
        }

        /// <summary>Types each word, giving the menus time to take it.</summary>
        public void Type(params string[] words)
        {
            foreach (string word in words)
            {
                StandIn.Lines.Enqueue(word);
                Run(0.5);
            }
        }

        public void Run(double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                Frame();
            }
        }

        void Frame()
        {
            Game.Tick();
            if (Partner != null) Partner.Game.Tick();
            Thread.Sleep(16);
        }

        /// <summary>Plays on until an output line after the last one read contains text.</summary>
        public string WaitFor(string text, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                for (; seen < output.Count; seen++)
                {
                    if (output[seen].Contains(text))
                    {
                        return output[seen++];
                    }
                }
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "no line with \"" + text + "\" in:\n" + output.Since(seen - 40));
                Frame();
            }
        }

        /// <summary>True if a line still to be read contains text (plays no frame).</summary>
        public bool Saw(string text)
        {
            for (int x = seen; x < output.Count; x++)
            {
                if (output[x].Contains(text)) return true;
            }
            return false;
        }

        /// <summary>Press Start, sign in, and open a new save file: the main menu.</summary>
        public void ToMainMenu()
        {
            WaitFor("screen: Press Start", 15);
            Type("Start", "Start");
            WaitFor("message: No Save File Found");
            Type("0");
            WaitFor("Local Game");
        }

        /// <summary>True once the game has asked to quit.</summary>
        public bool Exited
        {
            get { return Game.ExitRequested; }
        }

        /// <summary>Sets the stand-in's marketplace answer, as only a test may: true is the full game.</summary>
        public static void SetPaid(bool paid)
        {
            typeof(Guide).GetField("isTrialMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, !paid);
        }

        /// <summary>Leaves the guide, the gamer and the marketplace as the next game expects them.</summary>
        public void Dispose()
        {
            SetPaid(false);
            for (int x = 0; x < 5 && Guide.IsVisible; x++) Type("B");
            if (Gamer.SignedInGamers[PlayerIndex.One] != null) Type("signout");
            Game.Dispose();
            if (Partner != null) Partner.Game.Dispose();
        }

        /// <summary>Keeps every line written to standard output.</summary>
        sealed class Output : TextWriter
        {
            readonly List<string> lines = new List<string>();
            readonly StringBuilder line = new StringBuilder();

            public Output()
            {
                Console.SetOut(this);
            }

            public override Encoding Encoding { get { return Encoding.UTF8; } }

            public int Count { get { lock (lines) return lines.Count; } }

            public string this[int index] { get { lock (lines) return lines[index]; } }

            public string Since(int index)
            {
                lock (lines) return string.Join("\n", lines.GetRange(Math.Max(0, index), lines.Count - Math.Max(0, index)));
            }

            public override void Write(char value)
            {
                lock (lines)
                {
                    if (value == '\n')
                    {
                        lines.Add(line.ToString());
                        line.Clear();
                    }
                    else if (value != '\r')
                    {
                        line.Append(value);
                    }
                }
            }
        }
    }
}
