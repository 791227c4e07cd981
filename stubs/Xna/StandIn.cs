// Stand-in for XNA Framework 3.1: the console in place of the screen, the pad and the guide.
// Standard input is read on a background thread, one word a line; output lines (screen:, sound:,
// message:, ...) go to standard output. Settings come from environment variables.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    internal static class StandIn
    {
        /// <summary>Lines typed on standard input, in order, not yet taken by the game loop.</summary>
        internal static readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();

        /// <summary>True once standard input has ended (the game exits when Lines is empty too).</summary>
        internal static volatile bool InputEnded;

        /// <summary>
        /// Offered each typed line before the pad sees it; true when it took the line
        /// (a message box's answer, signout, invite). Set by the gamer services.
        /// </summary>
        internal static Func<string, bool> LineHook;

        static Thread reader;
        static readonly object writeLock = new object();

        /// <summary>Starts reading standard input once per process.</summary>
        internal static void StartReading()
        {
            if (reader != null) return;
            reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length > 0) Lines.Enqueue(line);
                }
                InputEnded = true;
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>Writes one output line.</summary>
        internal static void Write(string line)
        {
            lock (writeLock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        /// <summary>A setting: the environment variable, or the default.</summary>
        internal static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
