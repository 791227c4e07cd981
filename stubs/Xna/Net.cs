// Stand-in for XNA Framework 3.1: network sessions. Local sessions live in the process. SystemLink and
// PlayerMatch sessions join processes on this machine over TCP: the host listens on the first free port of
// the range starting at the setting XNA_NET_PORT (default 31000, eight ports); finders ask each port of that
// range on XNA_NET_HOST (default 127.0.0.1). The host gives out the gamer Ids and relays every packet.
// Frames on the wire are an Int32 length, a kind byte and the payload. Network threads hand every event
// and packet to the game thread through queues drained in Update and ReceiveData.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        Local,
        SystemLink,
        PlayerMatch,
    }

    /// <summary>Every packet is delivered reliably and in order here.</summary>
    public enum SendDataOptions
    {
        ReliableInOrder = 3,
    }

    /// <summary>Eight optional integers describing a session.</summary>
    public class NetworkSessionProperties
    {
        const int SlotCount = 8;
        readonly int?[] values = new int?[SlotCount];

        public int? this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }

        internal void Write(BinaryWriter writer)
        {
            foreach (int? value in values)
            {
                writer.Write(value.HasValue);
                writer.Write(value.GetValueOrDefault());
            }
        }

        internal static NetworkSessionProperties Read(BinaryReader reader)
        {
            NetworkSessionProperties properties = new NetworkSessionProperties();
            for (int i = 0; i < SlotCount; i++)
            {
                bool hasValue = reader.ReadBoolean();
                int value = reader.ReadInt32();
                if (hasValue) properties.values[i] = value;
            }
            return properties;
        }

        internal NetworkSessionProperties Copy()
        {
            NetworkSessionProperties copy = new NetworkSessionProperties();
            values.CopyTo(copy.values, 0);
            return copy;
        }

        /// <summary>True when every slot set in the search is equal here.</summary>
        internal bool Matches(NetworkSessionProperties search)
        {
            if (search == null) return true;
            for (int i = 0; i < SlotCount; i++)
            {
                if (search.values[i].HasValue && search.values[i] != values[i]) return false;
            }
            return true;
        }
    }

    /// <summary>Builds a packet; SendData takes its content and clears it.</summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        internal byte[] Take()
        {
            Flush();
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    /// <summary>Reads a packet; ReceiveData replaces its content.</summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        internal void Replace(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }

    /// <summary>A gamer in a network session; Ids are the same on every peer.</summary>
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(byte id, string gamertag, bool isLocal)
        {
            Id = id;
            Gamertag = gamertag;
            IsLocal = isLocal;
        }

        public byte Id { get; private set; }

        public bool IsLocal { get; private set; }
    }

    /// <summary>A gamer of this machine in a network session: sends and receives the packets.</summary>
    public class LocalNetworkGamer : NetworkGamer
    {
        readonly NetworkSession session;
        internal readonly ConcurrentQueue<KeyValuePair<NetworkGamer, byte[]>> Inbox =
            new ConcurrentQueue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, SignedInGamer signedInGamer)
            : base(id, signedInGamer.Gamertag, true)
        {
            this.session = session;
            SignedInGamer = signedInGamer;
        }

        public SignedInGamer SignedInGamer { get; private set; }

        public bool IsDataAvailable
        {
            get { return !session.IsDisposed && !Inbox.IsEmpty; }
        }

        /// <summary>Sends the writer's content to every gamer of the session, this one included; clears the writer.</summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            // The options argument is ignored.
            session.Send(this, data.Take());
        }

        /// <summary>Replaces the reader's content with the next packet (read from position 0).</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet;
            if (session.IsDisposed || !Inbox.TryDequeue(out packet))
            {
                throw new InvalidOperationException("No packet is available.");
            }
            data.Replace(packet.Value);
            sender = packet.Key;
            return packet.Value.Length;
        }

        /// <summary>There is no voice here.</summary>
        public void EnableSendVoice(NetworkGamer remoteGamer, bool enable)
        {
        }
    }

    /// <summary>A session found by BeginFind.</summary>
    public class AvailableNetworkSession
    {
        internal AvailableNetworkSession(string host, int port, SessionInfo info, SignedInGamer localGamer)
        {
            Host = host;
            Port = port;
            LocalGamer = localGamer;
            SessionProperties = info.Properties;
            CurrentGamerCount = info.GamerCount;
            OpenPublicGamerSlots = info.OpenPublicGamerSlots;
        }

        internal string Host { get; private set; }
        internal int Port { get; private set; }
        internal SignedInGamer LocalGamer { get; private set; }

        public NetworkSessionProperties SessionProperties { get; private set; }
        public int CurrentGamerCount { get; private set; }
        public int OpenPublicGamerSlots { get; private set; }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions)
            : base(sessions)
        {
        }

        /// <summary>Holds nothing to release; the sessions stay usable for Join.</summary>
        public void Dispose()
        {
        }
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; private set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; private set; }
    }

    public class GameStartedEventArgs : EventArgs
    {
    }

    public class GameEndedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries no EndReason here, whereas XNA's arguments say why the session ended.
    /// </summary>
    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    /// <summary>A network session: the creator hosts it; the others join it.</summary>
    public class NetworkSession : IDisposable
    {
        const int PortCount = 8;
        const int FindTimeout = 30000;

        readonly NetworkSessionType sessionType;
        readonly bool isHost;
        readonly NetworkSessionProperties properties;
        readonly int maxGamers;
        readonly int privateGamerSlots;
        volatile bool isDisposed;
        bool endRaised;

        // Game thread: the gamers announced so far, and the events still to raise.
        readonly List<NetworkGamer> gamers = new List<NetworkGamer>();
        readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();
        LocalNetworkGamer localGamer;
        EventHandler<GamerJoinedEventArgs> gamerJoined;

        // Network threads, under sync: every gamer by Id; the host's joined peers and its gamer list.
        readonly object sync = new object();
        readonly Dictionary<byte, NetworkGamer> gamersById = new Dictionary<byte, NetworkGamer>();
        readonly List<Peer> peers = new List<Peer>();
        readonly List<NetworkGamer> hostGamers = new List<NetworkGamer>();
        byte nextId;
        TcpListener listener;
        Peer hostPeer;

        NetworkSession(NetworkSessionType sessionType, bool isHost, NetworkSessionProperties properties,
                       int maxGamers, int privateGamerSlots)
        {
            this.sessionType = sessionType;
            this.isHost = isHost;
            this.properties = properties;
            this.maxGamers = maxGamers;
            this.privateGamerSlots = privateGamerSlots;
        }

        #region Static

        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        internal static void RaiseInviteAccepted(SignedInGamer gamer)
        {
            EventHandler<InviteAcceptedEventArgs> handler = InviteAccepted;
            if (handler != null) handler(null, new InviteAcceptedEventArgs(gamer));
        }

        /// <summary>Creates and hosts a session with the first of the local gamers.</summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
                                            int maxGamers, int privateGamerSlots,
                                            NetworkSessionProperties sessionProperties)
        {
            // Only the first of localGamers becomes a gamer of the session and the rest are
            // dropped, whereas XNA adds each listed gamer as a local gamer.
            SignedInGamer gamer = First(localGamers);
            if (gamer == null) throw new InvalidOperationException("No local gamer to create the session.");

            NetworkSession session = new NetworkSession(sessionType, true,
                sessionProperties != null ? sessionProperties.Copy() : new NetworkSessionProperties(),
                maxGamers, privateGamerSlots);
            session.localGamer = new LocalNetworkGamer(session, session.nextId++, gamer);
            session.gamers.Add(session.localGamer);
            session.gamersById[session.localGamer.Id] = session.localGamer;
            session.hostGamers.Add(session.localGamer);

            if (sessionType != NetworkSessionType.Local) session.Listen();
            return session;
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            SignedInGamer gamer = availableSession.LocalGamer ?? First(Gamer.SignedInGamers);
            if (gamer == null) throw new InvalidOperationException("No gamer is signed in.");
            return JoinHost(availableSession.Host, availableSession.Port, gamer);
        }

        /// <summary>Joins the first SystemLink or PlayerMatch session found on this machine.</summary>
        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers)
        {
            SignedInGamer gamer = First(localGamers);
            if (gamer == null) throw new InvalidOperationException("No local gamer to join the session.");

            string host = Host();
            foreach (int port in Ports())
            {
                SessionInfo info = Query(host, port);
                if (info != null && info.Type != NetworkSessionType.Local && info.GamerCount < info.MaxGamers)
                {
                    return JoinHost(host, port, gamer);
                }
            }
            throw new InvalidOperationException("No session to join was found.");
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
                                             NetworkSessionProperties searchProperties,
                                             AsyncCallback callback, object asyncState)
        {
            return BeginFind(sessionType, new List<SignedInGamer>(localGamers), searchProperties, callback, asyncState);
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, int maxLocalGamers,
                                             NetworkSessionProperties searchProperties,
                                             AsyncCallback callback, object asyncState)
        {
            // The maxLocalGamers count is ignored, and the finder list is empty. First(finders)
            // therefore gives null, so a later Join falls back to the first signed-in gamer. XNA
            // takes the count into account when matching sessions.
            return BeginFind(sessionType, new List<SignedInGamer>(), searchProperties, callback, asyncState);
        }

        /// <summary>
        /// Asks every port of the range on a background thread; the callback runs on the game thread in a
        /// later GamerServicesComponent.Update. Sessions hosted by one of the finder's gamers are left out.
        /// </summary>
        static IAsyncResult BeginFind(NetworkSessionType sessionType, List<SignedInGamer> finders,
                                      NetworkSessionProperties searchProperties,
                                      AsyncCallback callback, object asyncState)
        {
            GuideResult result = new GuideResult(callback, asyncState);
            Thread search = new Thread(() =>
            {
                try
                {
                    List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
                    string host = Host();
                    foreach (int port in Ports())
                    {
                        SessionInfo info = Query(host, port);
                        if (info == null || info.Type != sessionType || info.GamerCount >= info.MaxGamers) continue;
                        if (finders.Exists(g => g.Token == info.HostToken)) continue;
                        if (!info.Properties.Matches(searchProperties)) continue;
                        found.Add(new AvailableNetworkSession(host, port, info, First(finders)));
                    }
                    result.Complete(new AvailableNetworkSessionCollection(found));
                }
                catch (Exception e)
                {
                    result.Fail(e);
                }
                if (callback != null) Guide.Post(() => callback(result));
            });
            search.IsBackground = true;
            search.Start();
            return result;
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            GuideResult find = (GuideResult)result;
            // Gives up with a TimeoutException after FindTimeout (30000 ms), whereas XNA's EndFind
            // waits for the search to finish.
            if (!find.AsyncWaitHandle.WaitOne(FindTimeout)) throw new TimeoutException("Finding sessions took too long.");
            if (find.Error != null) throw find.Error;
            return (AvailableNetworkSessionCollection)find.Result;
        }

        static SignedInGamer First(IEnumerable<SignedInGamer> gamers)
        {
            if (gamers != null)
            {
                foreach (SignedInGamer gamer in gamers) return gamer;
            }
            return null;
        }

        static string Host()
        {
            return StandIn.Setting("XNA_NET_HOST", "127.0.0.1");
        }

        static IEnumerable<int> Ports()
        {
            int first = int.Parse(StandIn.Setting("XNA_NET_PORT", "31000"));
            for (int i = 0; i < PortCount; i++) yield return first + i;
        }

        /// <summary>Asks one port for its session; null when nobody answers.</summary>
        static SessionInfo Query(string host, int port)
        {
            Peer peer = Peer.Connect(host, port);
            if (peer == null) return null;
            try
            {
                peer.Send(Wire.Query, new byte[0]);
                BinaryReader reply = peer.Receive();
                if (reply == null || reply.ReadByte() != Wire.Info) return null;
                return SessionInfo.Read(reply);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                peer.Close();
            }
        }

        static NetworkSession JoinHost(string host, int port, SignedInGamer gamer)
        {
            Peer peer = Peer.Connect(host, port);
            if (peer == null) throw new InvalidOperationException("The session's host does not answer.");

            BinaryReader reply;
            try
            {
                peer.Send(Wire.Join, Wire.Payload(w => w.Write(gamer.Gamertag)));
                reply = peer.Receive();
            }
            catch (Exception)
            {
                reply = null;
            }
            if (reply == null || reply.ReadByte() != Wire.Welcome)
            {
                peer.Close();
                throw new InvalidOperationException("The session is full or closed.");
            }

            byte id = reply.ReadByte();
            NetworkSessionType sessionType = (NetworkSessionType)reply.ReadByte();
            int maxGamers = reply.ReadInt32();
            int privateGamerSlots = reply.ReadInt32();
            NetworkSession session = new NetworkSession(sessionType, false, NetworkSessionProperties.Read(reply),
                                                        maxGamers, privateGamerSlots);
            int count = reply.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                NetworkGamer other = new NetworkGamer(reply.ReadByte(), reply.ReadString(), false);
                session.gamers.Add(other);
                session.gamersById[other.Id] = other;
            }
            session.localGamer = new LocalNetworkGamer(session, id, gamer);
            session.gamers.Add(session.localGamer);
            session.gamersById[id] = session.localGamer;

            session.hostPeer = peer;
            peer.SetReplyTimeout(false);
            StartThread(session.ReadHost);
            return session;
        }

        static void StartThread(ThreadStart run)
        {
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        #endregion // Static

        #region Properties and events

        /// <summary>
        /// Stored but never read. When the host goes, each joiner's ReadHost ends and raises
        /// SessionEnded, whereas XNA with this set would move hosting to another peer.
        /// </summary>
        public bool AllowHostMigration { get; set; }

        /// <summary>
        /// Never read. Serve admits a joiner whenever the session has room. No game ever starts
        /// here, so XNA's rule that refuses joins during a started game without this flag never
        /// comes into play.
        /// </summary>
        public bool AllowJoinInProgress { get; set; }

        public NetworkSessionProperties SessionProperties
        {
            get { return properties; }
        }

        public NetworkSessionType SessionType
        {
            get { return sessionType; }
        }

        public bool IsHost
        {
            get { return isHost; }
        }

        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>Attaching a handler announces to it, at once, every gamer already in the session.</summary>
        public event EventHandler<GamerJoinedEventArgs> GamerJoined
        {
            add
            {
                gamerJoined += value;
                foreach (NetworkGamer gamer in gamers.ToArray())
                {
                    value(this, new GamerJoinedEventArgs(gamer));
                }
            }
            remove
            {
                gamerJoined -= value;
            }
        }

        public event EventHandler<GamerLeftEventArgs> GamerLeft;

        /// <summary>The game is never started or ended here, so these never fire.</summary>
        public event EventHandler<GameStartedEventArgs> GameStarted
        {
            add { }
            remove { }
        }

        public event EventHandler<GameEndedEventArgs> GameEnded
        {
            add { }
            remove { }
        }

        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        #endregion // Properties and events

        #region Update and Dispose

        /// <summary>Raises the joins, leaves and end that happened since the last Update.</summary>
        public void Update()
        {
            int count = events.Count;
            Action raise;
            while (count-- > 0 && events.TryDequeue(out raise))
            {
                raise();
            }
        }

        public void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;

            if (listener != null) listener.Stop();
            lock (sync)
            {
                foreach (Peer peer in peers) peer.Close();
                peers.Clear();
            }
            if (hostPeer != null) hostPeer.Close();
            events.Enqueue(RaiseEnded);
        }

        void RaiseJoined(NetworkGamer gamer)
        {
            gamers.Add(gamer);
            EventHandler<GamerJoinedEventArgs> handler = gamerJoined;
            if (handler != null) handler(this, new GamerJoinedEventArgs(gamer));
        }

        void RaiseLeft(NetworkGamer gamer)
        {
            gamers.Remove(gamer);
            EventHandler<GamerLeftEventArgs> handler = GamerLeft;
            if (handler != null) handler(this, new GamerLeftEventArgs(gamer));
        }

        void RaiseEnded()
        {
            if (endRaised) return;
            endRaised = true;
            EventHandler<NetworkSessionEndedEventArgs> handler = SessionEnded;
            if (handler != null) handler(this, new NetworkSessionEndedEventArgs());
        }

        #endregion // Update and Dispose

        #region Sending

        /// <summary>Sends a packet to every gamer; the sender gets its own copy at once.</summary>
        internal void Send(LocalNetworkGamer sender, byte[] data)
        {
            if (isDisposed) return;

            if (isHost)
            {
                lock (sync)
                {
                    byte[] frame = Wire.Payload(w => { w.Write(sender.Id); w.Write(data); });
                    foreach (Peer peer in peers) peer.Send(Wire.Data, frame);
                    sender.Inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
                }
            }
            else
            {
                sender.Inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
                hostPeer.Send(Wire.Data, data);
            }
        }

        #endregion // Sending

        #region Host

        void Listen()
        {
            foreach (int port in Ports())
            {
                TcpListener candidate = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    candidate.Start();
                }
                catch (SocketException)
                {
                    continue;
                }
                listener = candidate;
                StartThread(Accept);
                return;
            }
            throw new InvalidOperationException("No free port to host the session.");
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Peer peer = new Peer(client);
                StartThread(() => Serve(peer));
            }
        }

        /// <summary>Answers a finder, or takes a joining gamer in and relays its packets until it leaves.</summary>
        void Serve(Peer peer)
        {
            BinaryReader request = peer.Receive();
            byte kind = request != null ? request.ReadByte() : (byte)0;

            if (kind == Wire.Query)
            {
                lock (sync)
                {
                    SessionInfo info = new SessionInfo();
                    info.Type = sessionType;
                    info.GamerCount = hostGamers.Count;
                    info.MaxGamers = maxGamers;
                    info.OpenPublicGamerSlots = Math.Max(0, maxGamers - privateGamerSlots - hostGamers.Count);
                    info.HostToken = localGamer.SignedInGamer.Token;
                    info.Properties = properties;
                    peer.Send(Wire.Info, Wire.Payload(info.Write));
                }
                peer.Close();
                return;
            }
            if (kind != Wire.Join)
            {
                peer.Close();
                return;
            }

            NetworkGamer gamer;
            lock (sync)
            {
                // Only the total maxGamers is checked. privateGamerSlots is not held back for
                // invited gamers as XNA does; it only lowers the OpenPublicGamerSlots count
                // reported to finders.
                if (isDisposed || hostGamers.Count >= maxGamers)
                {
                    peer.Send(Wire.Refuse, new byte[0]);
                    peer.Close();
                    return;
                }
                gamer = new NetworkGamer(nextId++, request.ReadString(), false);
                peer.Send(Wire.Welcome, Wire.Payload(w =>
                {
                    w.Write(gamer.Id);
                    w.Write((byte)sessionType);
                    w.Write(maxGamers);
                    w.Write(privateGamerSlots);
                    properties.Write(w);
                    w.Write(hostGamers.Count);
                    foreach (NetworkGamer other in hostGamers)
                    {
                        w.Write(other.Id);
                        w.Write(other.Gamertag);
                    }
                }));
                byte[] joined = Wire.Payload(w => { w.Write(gamer.Id); w.Write(gamer.Gamertag); });
                foreach (Peer other in peers) other.Send(Wire.Joined, joined);
                peers.Add(peer);
                hostGamers.Add(gamer);
                gamersById[gamer.Id] = gamer;
                events.Enqueue(() => RaiseJoined(gamer));
            }

            peer.SetReplyTimeout(false);
            BinaryReader frame;
            while ((frame = peer.Receive()) != null)
            {
                if (frame.ReadByte() != Wire.Data) continue;
                byte[] data = frame.ReadBytes((int)(frame.BaseStream.Length - 1));
                lock (sync)
                {
                    byte[] relay = Wire.Payload(w => { w.Write(gamer.Id); w.Write(data); });
                    foreach (Peer other in peers)
                    {
                        if (other != peer) other.Send(Wire.Data, relay);
                    }
                    localGamer.Inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(gamer, data));
                }
            }

            peer.Close();
            lock (sync)
            {
                if (!peers.Remove(peer)) return;
                hostGamers.Remove(gamer);
                byte[] left = new byte[] { gamer.Id };
                foreach (Peer other in peers) other.Send(Wire.Left, left);
                events.Enqueue(() => RaiseLeft(gamer));
            }
        }

        #endregion // Host

        #region Client

        /// <summary>Reads the host's joins, leaves and packets until the host goes or the session is disposed.</summary>
        void ReadHost()
        {
            BinaryReader frame;
            while ((frame = hostPeer.Receive()) != null)
            {
                byte kind = frame.ReadByte();
                if (kind == Wire.Joined)
                {
                    NetworkGamer gamer = new NetworkGamer(frame.ReadByte(), frame.ReadString(), false);
                    lock (sync) gamersById[gamer.Id] = gamer;
                    events.Enqueue(() => RaiseJoined(gamer));
                }
                else if (kind == Wire.Left)
                {
                    NetworkGamer gamer;
                    lock (sync) gamersById.TryGetValue(frame.ReadByte(), out gamer);
                    if (gamer != null) events.Enqueue(() => RaiseLeft(gamer));
                }
                else if (kind == Wire.Data)
                {
                    NetworkGamer sender;
                    lock (sync) gamersById.TryGetValue(frame.ReadByte(), out sender);
                    byte[] data = frame.ReadBytes((int)(frame.BaseStream.Length - 2));
                    if (sender != null) localGamer.Inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
                }
            }
            hostPeer.Close();
            events.Enqueue(RaiseEnded);
        }

        #endregion // Client
    }

    /// <summary>What a host tells a finder about its session.</summary>
    internal class SessionInfo
    {
        internal NetworkSessionType Type;
        internal int GamerCount;
        internal int MaxGamers;
        internal int OpenPublicGamerSlots;
        internal Guid HostToken;
        internal NetworkSessionProperties Properties;

        internal void Write(BinaryWriter writer)
        {
            writer.Write((byte)Type);
            writer.Write(GamerCount);
            writer.Write(MaxGamers);
            writer.Write(OpenPublicGamerSlots);
            writer.Write(HostToken.ToByteArray());
            Properties.Write(writer);
        }

        internal static SessionInfo Read(BinaryReader reader)
        {
            SessionInfo info = new SessionInfo();
            info.Type = (NetworkSessionType)reader.ReadByte();
            info.GamerCount = reader.ReadInt32();
            info.MaxGamers = reader.ReadInt32();
            info.OpenPublicGamerSlots = reader.ReadInt32();
            info.HostToken = new Guid(reader.ReadBytes(16));
            info.Properties = NetworkSessionProperties.Read(reader);
            return info;
        }
    }

    /// <summary>The frame kinds, and building a payload.</summary>
    internal static class Wire
    {
        internal const byte Query = 1;    // finder -> host: nothing
        internal const byte Info = 2;     // host -> finder: SessionInfo
        internal const byte Join = 3;     // joiner -> host: gamertag
        internal const byte Welcome = 4;  // host -> joiner: its Id, type, max, private, properties, gamers
        internal const byte Refuse = 5;   // host -> joiner: nothing
        internal const byte Joined = 6;   // host -> peers: Id, gamertag
        internal const byte Left = 7;     // host -> peers: Id
        internal const byte Data = 8;     // peer -> host: data; host -> peers: sender Id, data

        internal static byte[] Payload(Action<BinaryWriter> write)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            write(writer);
            writer.Flush();
            return stream.ToArray();
        }
    }

    /// <summary>One TCP connection carrying frames: Int32 length, kind byte, payload.</summary>
    internal class Peer
    {
        const int ConnectTimeout = 500;
        const int ReplyTimeout = 2000;
        const int SendTimeout = 5000;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly object writeLock = new object();

        internal Peer(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            client.SendTimeout = SendTimeout;
            stream = client.GetStream();
            SetReplyTimeout(true);
        }

        /// <summary>Connects within a bounded time; null when nobody answers.</summary>
        internal static Peer Connect(string host, int port)
        {
            TcpClient client = new TcpClient();
            try
            {
                if (client.ConnectAsync(host, port).Wait(ConnectTimeout)) return new Peer(client);
            }
            catch (Exception)
            {
            }
            client.Close();
            return null;
        }

        /// <summary>Bounds the wait for a reply, or lets a reader wait for as long as the connection lasts.</summary>
        internal void SetReplyTimeout(bool bounded)
        {
            client.ReceiveTimeout = bounded ? ReplyTimeout : 0;
        }

        /// <summary>Sends a frame; a failed send closes the connection (its reader then sees the end).</summary>
        internal void Send(byte kind, byte[] payload)
        {
            byte[] frame = new byte[5 + payload.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), payload.Length + 1);
            frame[4] = kind;
            payload.CopyTo(frame, 5);
            lock (writeLock)
            {
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    Close();
                }
            }
        }

        /// <summary>The next frame (kind byte first), or null when the connection has ended.</summary>
        internal BinaryReader Receive()
        {
            try
            {
                byte[] header = ReadExactly(4);
                if (header == null) return null;
                int length = BitConverter.ToInt32(header, 0);
                if (length < 1) return null;
                byte[] frame = ReadExactly(length);
                return frame != null ? new BinaryReader(new MemoryStream(frame)) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        internal void Close()
        {
            client.Close();
        }
    }
}
