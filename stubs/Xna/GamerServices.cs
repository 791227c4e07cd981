// Stand-in for XNA Framework 3.1: the console's gamer services (sign-in, the guide's message boxes and
// storage selector, marketplace, presence, profiles). Here one gamer signs in on pad one when asked; message
// boxes are written as `message:` lines and answered by the next typed line (a button's number, or B);
// the words `signout` and `invite` sign that gamer out and accept an invite. Callbacks and events run on the
// game thread during GamerServicesComponent.Update. The game always runs as a trial here (unpaid).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Runs the guide's callbacks and the gamer events on the game thread; takes guide words.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
            StandIn.LineHook = Guide.TakeLine;
        }

        public override void Update(GameTime gameTime)
        {
            Guide.RunPending();
            base.Update(gameTime);
        }
    }

    /// <summary>The guide: message boxes, storage selector, sign-in and marketplace.</summary>
    public static class Guide
    {
        // Unpaid, always. Nothing in the stand-in changes this; only test code may (by reflection).
        static bool isTrialMode = true;

        static bool isVisible;
        static GuideResult openBox;
        static int openBoxButtons;

        /// <summary>Work for the game thread (callbacks, events), run by GamerServicesComponent.Update.</summary>
        static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
        }

        public static bool IsVisible
        {
            get { return isVisible; }
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
                                                       int focusButton, MessageBoxIcon icon,
                                                       AsyncCallback callback, object state)
        {
            return BeginShowMessageBox(PlayerIndex.One, title, text, buttons, focusButton, icon, callback, state);
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
                                                       IEnumerable<string> buttons, int focusButton,
                                                       MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            if (isVisible) throw new GuideAlreadyVisibleException();

            StringBuilder line = new StringBuilder("message: ");
            line.Append(title).Append(": ").Append(text);
            int count = 0;
            foreach (string button in buttons)
            {
                line.Append(" [").Append(count).Append("] ").Append(button);
                count++;
            }

            GuideResult result = new GuideResult(callback, state);
            openBox = result;
            openBoxButtons = count;
            isVisible = true;
            StandIn.Write(OneLine(line.ToString()));
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((GuideResult)result).Result;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            if (isVisible) throw new GuideAlreadyVisibleException();

            string folder = StandIn.Setting("XNA_STORAGE",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BingoParty"));

            GuideResult result = new GuideResult(callback, state);
            result.Complete(new StorageDevice(folder));
            isVisible = true;
            StandIn.Write("storage: " + folder);

            pending.Enqueue(() =>
            {
                try
                {
                    if (callback != null) callback(result);
                }
                finally
                {
                    isVisible = false;
                }
            });
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Result;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers.Count > 0) return;

            SignedInGamer gamer = new SignedInGamer(StandIn.Setting("XNA_GAMERTAG", "Player1"), PlayerIndex.One);
            Gamer.SignedInGamers.Add(gamer);
            StandIn.Write("signed in: " + gamer.Gamertag);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            StandIn.Write("marketplace: " + (gamer != null ? gamer.Gamertag : ""));
        }

        /// <summary>Queues work for the game thread; it runs in a later GamerServicesComponent.Update.</summary>
        internal static void Post(Action action)
        {
            pending.Enqueue(action);
        }

        /// <summary>Runs the work queued before this call (work queued meanwhile waits for the next).</summary>
        internal static void RunPending()
        {
            int count = pending.Count;
            Action action;
            while (count-- > 0 && pending.TryDequeue(out action))
            {
                action();
            }
        }

        /// <summary>StandIn.LineHook: answers an open message box, or takes `signout` / `invite`.</summary>
        internal static bool TakeLine(string line)
        {
            if (openBox != null)
            {
                int button;
                if (string.Equals(line, "B", StringComparison.OrdinalIgnoreCase))
                {
                    CloseBox(null);
                }
                else if (int.TryParse(line, out button) && button >= 0 && button < openBoxButtons)
                {
                    CloseBox(button);
                }
                return true;
            }

            if (string.Equals(line, "signout", StringComparison.OrdinalIgnoreCase))
            {
                pending.Enqueue(() =>
                {
                    SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
                    if (gamer == null) return;
                    Gamer.SignedInGamers.Remove(gamer);
                    SignedInGamer.RaiseSignedOut(gamer);
                });
                return true;
            }

            if (string.Equals(line, "invite", StringComparison.OrdinalIgnoreCase))
            {
                pending.Enqueue(() =>
                {
                    SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
                    if (gamer != null) NetworkSession.RaiseInviteAccepted(gamer);
                });
                return true;
            }

            return false;
        }

        static void CloseBox(int? answer)
        {
            GuideResult box = openBox;
            openBox = null;
            box.Complete(answer);
            isVisible = false;
            if (box.Callback != null) pending.Enqueue(() => box.Callback(box));
        }

        static string OneLine(string text)
        {
            return text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
        }
    }

    /// <summary>The IAsyncResult of the guide's and the network's Begin* calls.</summary>
    internal sealed class GuideResult : IAsyncResult
    {
        readonly ManualResetEvent done = new ManualResetEvent(false);

        internal GuideResult(AsyncCallback callback, object state)
        {
            Callback = callback;
            AsyncState = state;
        }

        internal AsyncCallback Callback { get; private set; }
        internal object Result { get; private set; }
        internal Exception Error { get; private set; }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return done.WaitOne(0); } }

        internal void Complete(object result)
        {
            Result = result;
            done.Set();
        }

        internal void Fail(Exception error)
        {
            Error = error;
            done.Set();
        }
    }

    public enum MessageBoxIcon
    {
        Error,
        Alert,
    }

    /// <summary>Thrown by a Begin* call while the guide is already shown.</summary>
    public class GuideAlreadyVisibleException : Exception
    {
        public GuideAlreadyVisibleException()
            : base("The guide is already visible.")
        {
        }
    }

    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException()
            : base("The gamer does not have the privilege for this.")
        {
        }
    }

    /// <summary>A gamer: signed in here, or in a network session.</summary>
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; internal set; }

        /// <summary>Gives a profile with no picture; the callback runs at once.</summary>
        public IAsyncResult BeginGetProfile(AsyncCallback callback, object asyncState)
        {
            GuideResult result = new GuideResult(callback, asyncState);
            result.Complete(new GamerProfile());
            if (callback != null) callback(result);
            return result;
        }

        public GamerProfile EndGetProfile(IAsyncResult result)
        {
            return (GamerProfile)((GuideResult)result).Result;
        }
    }

    /// <summary>The gamers signed in on this machine; null for a pad with nobody signed in.</summary>
    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers;

        internal SignedInGamerCollection()
            : this(new List<SignedInGamer>())
        {
        }

        SignedInGamerCollection(List<SignedInGamer> gamers)
            : base(gamers)
        {
            this.gamers = gamers;
        }

        internal void Add(SignedInGamer gamer)
        {
            gamers.Add(gamer);
        }

        internal void Remove(SignedInGamer gamer)
        {
            gamers.Remove(gamer);
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                {
                    if (gamer.PlayerIndex == index) return gamer;
                }
                return null;
            }
        }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPresence presence = new GamerPresence();
        readonly GamerPrivileges privileges = new GamerPrivileges();

        /// <summary>Tells this gamer's hosted sessions apart from others' when finding sessions.</summary>
        internal readonly Guid Token = Guid.NewGuid();

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
        }

        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; private set; }

        public GamerPresence Presence
        {
            get { return presence; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }

        public bool IsGuest
        {
            get { return false; }
        }

        internal static void RaiseSignedOut(SignedInGamer gamer)
        {
            EventHandler<SignedOutEventArgs> handler = SignedOut;
            if (handler != null) handler(null, new SignedOutEventArgs(gamer));
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    /// <summary>Rich presence; the game only writes it.</summary>
    public class GamerPresence
    {
        internal GamerPresence()
        {
        }

        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    /// <summary>
    /// The presence modes the game sets. Presence is only written here, so the numbers are this stand-in's own.
    /// </summary>
    public enum GamerPresenceMode
    {
        SinglePlayer,
        Multiplayer,
        LookingForGames,
        TutorialMode,
        AtMenu,
        StartingGame,
        ConfiguringSettings,
        InGameStore,
    }

    /// <summary>Everything is allowed here.</summary>
    public class GamerPrivileges
    {
        internal GamerPrivileges()
        {
        }

        public bool AllowOnlineSessions
        {
            get { return true; }
        }

        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    /// <summary>A gamer's profile; there is no picture here.</summary>
    public class GamerProfile
    {
        internal GamerProfile()
        {
        }

        public Texture2D GamerPicture
        {
            get { return null; }
        }
    }
}
