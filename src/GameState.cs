/*
 * Runs one networked bingo round. It builds the cards, scoreboard and on-screen models from the
 * session's properties, calls numbers on a timer, checks a player's claimed win, and shows
 * results, particles and unlock notices. The host picks a pattern and a seed and broadcasts them
 * in a SEED packet. Clients and late joiners rebuild the same board by replaying the host's call
 * count, and shorten their next call interval by the host's elapsed time so calls line up. Seating
 * at the six tables goes through the host, and voice chat is enabled only between gamers at the
 * same table. Update drives the timers, the TimerState machine, the active substate menu and the
 * incoming packet loop, and Draw renders in the same substate order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BingoParty
{
    public class GameState : BaseState
    {
        /// <summary>
        /// Shared by every handler below. QuitGame disposes it, and Update checks IsDisposed each
        /// frame so the screen closes if the session goes away.
        /// </summary>
        public NetworkSession session = null;
        /// <summary>
        /// One writer is reused for every outgoing packet. Each sender writes its fields and then
        /// calls SendData, so packets are built one at a time.
        /// </summary>
        PacketWriter packetWriter = null;
        /// <summary>
        /// Reused for every received packet in Update. ResetTables reads straight from it, so it
        /// must only run while a SEND table packet is being read.
        /// </summary>
        PacketReader packetReader = null;
        /// <summary>
        /// Maps the byte Id of each session gamer to its NetworkGamer, so the byte ids kept in
        /// tableID can be turned back into voice chat targets. NSGamerJoined fills it and
        /// NSGamerLeft empties it.
        /// </summary>
        public Dictionary<byte, NetworkGamer> gamers = null;

        /* State Variables */
        Stopwatch timer;
        /// <summary>
        /// Post-call state. BINGO, NO_BINGO and GAME_END each last TIMER_LENGTH[state] milliseconds
        /// as measured by timer, then Update moves on to the next state.
        /// </summary>
        TimerState timerState;
        /// <summary>
        /// The most recently called number. 0 means nothing has been called yet, and Draw then
        /// skips the called-ball texture; any other value n draws textures[n - 1].
        /// </summary>
        int lastCalled;

        /* Marking */
        Stopwatch menuRepeat;

        /* Calling */
        Stopwatch callTimer;
        /// <summary>
        /// Used only by NewGameHost to pick the round's pattern. Card and board randomness come
        /// from the seeds instead.
        /// </summary>
        Random rand;

        /* Game Data */
        Scoreboard board;
        /// <summary>
        /// One Card per card in 30, 75 and 80-ball games. In 90-ball games there is a single Card
        /// built with cardCount, and currentCard selects a strip inside it rather than an array
        /// slot.
        /// </summary>
        Card[] card;
        CardType type;
        PatternList patterns;
        /// <summary>
        /// Cursor position: the selected card (or 90-ball strip) and the cell on it. The button
        /// handlers wrap each value within cardWidth, cardHeight or the card count.
        /// </summary>
        int currentCard, currentX, currentY;
        int cardHeight, cardWidth;
        int cardCount;

        PatternType currentPatternType;
        CallerType currentVoice;
        CallSpeed currentSpeed;
        Atmosphere currentAtmosphere;
        /// <summary>
        /// Milliseconds taken off the next call interval once, so a client catching up mid-round
        /// calls at roughly the host's moment. Update sets it back to 0 after the next interval
        /// fires.
        /// </summary>
        short callOffset;
        /// <summary>
        /// Index into tableID of the local player's table. -1 means no table has been chosen yet,
        /// and UpdateTable then skips its voice wiring.
        /// </summary>
        public int currentTable;

        MenuOption calledText, currentPatternText, patternBorder, bingoText, noBingoText, bingoBorder;
        TextureModel ball, patternTexture;
        Pattern currentPattern;
        /// <summary>
        /// Set once the local player makes a valid claim. It blocks further claims until
        /// NewGameClient clears it.
        /// </summary>
        bool hasBingo;
        /// <summary>
        /// Flipped every frame during a 30-ball win, so a rat particle is emitted only on every
        /// other frame.
        /// </summary>
        bool newRat;
        /// <summary>
        /// Stops Update from calling more numbers. It also decides whether an incoming SEED packet
        /// starts a new round or is read and discarded.
        /// </summary>
        bool gameOver;
        public ParticleType frameType;
        float frameSizeX, frameSizeY;

        /* Textures*/
        static TextureModel[] textures;

        /* Menu Variables*/
        public PauseSubstate pauseMenu;
        public TableSubstate tableMenu;
        public StatSubstate statMenu;
        public ControlsSubstate controlMenu;
        public OptionSubstate optionMenu;

        /* Xbox Live */
        LocalNetworkGamer currentGamer;
        /// <summary>
        /// Six lists of gamer byte ids, one list per table. The host is the authority: clients
        /// change these lists only through CONFIRM packets or a full SEND listing.
        /// </summary>
        public List<byte>[] tableID;
        public List<String> winners;
        public WinSubstate winMenu;

        /* Unlockables */
        MenuOption zoomText;
        public MenuOption unlockable, unlockInk, unlockMark, unlockTable;
        /// <summary>
        /// While it runs, Draw shows the unlock notices. Update clears all three unlocked flags
        /// once UNLOCKABLE_TIMER has elapsed.
        /// </summary>
        public Stopwatch unlockableTimer;
        public bool unlockedInk, unlockedMark, unlockedTable;
        /// <summary>
        /// Delay between the spoken letter and the spoken number. VoiceCall starts it, and Update
        /// voices lastCalled once VOICE_NUMBER_TIMER for the current caller has elapsed.
        /// </summary>
        public Stopwatch callNumberTimer;
        /// <summary>
        /// While it runs, Draw shows the zoom prompt if no substate menu is open. Update resets it
        /// after ZOOM_TIMER.
        /// </summary>
        public Stopwatch zoomTimer;
        Matrix zoomView;
        MenuOption zoomBorder;
        public bool showZoom;

        /// <summary>
        /// True until the first NewGameClient call. This lets a freshly joined player accept a SEED
        /// packet while the host's round is still in progress.
        /// </summary>
        bool newPlayer;

        /// <summary>
        /// Reads the card type, atmosphere, caller voice, speed and pattern list from the session
        /// properties. It builds all models, wires the session events, and then either starts the
        /// round as host or asks the host for the current seating.
        /// </summary>
        public GameState(StateManager newParent, NetworkSession newSession, CardCount newCount) : base(newParent)
        {
            // Camera pitched a quarter turn about its x axis, looking from above the table.
            camera = new Camera(new Vector3(0, 15f, 155f), Quaternion.CreateFromYawPitchRoll(0, (float)(Math.PI / 2), 0), true);
            // Computed once from the starting camera, so the zoom prompt stays fixed on screen
            // even after the bumpers move the camera.
            zoomView = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());

            /* Spot Textures */
            if (textures == null)
            {
                // Static, so the 91 numbered spot textures are built only by the first GameState
                // and shared by later ones. Number n is stored at index n - 1.
                textures = new TextureModel[91];
                for (int x = 0; x < 91; x++)
                    textures[x] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(x + 1, Color.Black));
            }

            /* Unlockable Text */
            unlockable = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), asset.LoadTexture(AssetManager.TEXTURE_UNLOCKABLE), Vector3.Zero, asset);
            // Each notice shares the unlockable model. DrawUnlockables draws the plain unlockable
            // background first and the text at the same spot.
            unlockInk = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(BaseState.defaultTitleFont, 512, 256, 2.5f, Constants.MENU_TITLE_SIZE, "New Ink Color\n   Unlocked", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
            unlockMark = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(BaseState.defaultTitleFont, 512, 256, 2.5f, Constants.MENU_TITLE_SIZE, "New Mark\n Unlocked", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
            unlockTable = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(BaseState.defaultTitleFont, 512, 256, 2.5f, Constants.MENU_TITLE_SIZE, "New Table\n Unlocked", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);

            /* Zoom Text and Border */
            zoomText = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(BaseState.defaultTitleFont, 1024, 512,2.5f, Constants.MENU_TITLE_SIZE, Text.ZOOM_TEXT, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), new Vector3(0, 110, -15), asset);
            zoomBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), asset.LoadTexture(AssetManager.TEXTURE_UNLOCKABLE), new Vector3(0, 110, -15), asset);
            showZoom = true;
            zoomTimer = new Stopwatch();

            newPlayer = true;

            packetWriter = new PacketWriter();
            packetReader = new PacketReader();
            gamers = new Dictionary<byte, NetworkGamer>();
            winners = new List<string>();

            timerState = TimerState.STOPPED;
            timer = new Stopwatch();
            unlockableTimer = new Stopwatch();
            hasBingo = false;
            gameOver = false;
            callNumberTimer = new Stopwatch();

            // No catch-up offset until a SEED packet from the host supplies one.
            callOffset = 0;

            currentTable = -1;

            session = newSession;
            // Session property slots used here: 0 card type, 1 atmosphere, 2 caller, 3 call speed,
            // 4 pattern list. The pause menu later uses slots 6 and 7.
            currentAtmosphere = (Atmosphere)session.SessionProperties[1].Value;
            currentVoice = (CallerType)session.SessionProperties[2].Value;
            currentSpeed = (CallSpeed)session.SessionProperties[3].Value;
            type = (CardType)session.SessionProperties[0].Value;
            patterns = (PatternList)session.SessionProperties[4].Value;
            // The CardCount enum's integer value is used directly as the number of cards.
            cardCount = (int)newCount;
            currentCard = 0;
            currentX = 0;
            currentY = 0;

            newRat = true;

            // Six tables, each starting empty.
            tableID = new List<byte>[6];
            for (int x = 0; x < 6; x++)
                tableID[x] = new List<byte>();

            // Per card type this sets the grid size used for cursor wrapping, the size of the
            // frame effect around the selected card, the win particle, the win banner texture and
            // the scoreboard model. For example, 90-ball uses a 9 x 3 strip with a 36.65 x 13.85
            // frame.
            switch (type)
            {
                case (CardType.BALLS_30):
                    cardWidth = 3;
                    cardHeight = 3;
                    frameSizeX = 13.5f;
                    frameSizeY = 13.5f;
                    bingo.LoadSettings(ParticleType.RAT, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.RAT), asset.LoadParticleTexture(ParticleType.RAT));
                    bingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_BINGO), asset.LoadTexture(AssetManager.TEXTURE_RAT_WIN), Constants.BINGO_POSITION, asset);
                    board = new Scoreboard(projMatrix, type, new TextureModel(projMatrix,asset.LoadModel(AssetManager.MODEL_BOARD_30),asset.LoadTexture(AssetManager.TEXTURE_BOARD)),Constants.BOARD_POSITION, asset);

                    break;
                case (CardType.BALLS_75):
                    cardWidth = 5;
                    cardHeight = 5;
                    frameSizeX = 21.5f;
                    frameSizeY = 21.5f;
                    bingo.LoadSettings(ParticleType.BALL, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.BALL), asset.LoadParticleTexture(ParticleType.BALL));
                    bingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_BINGO), asset.LoadTexture(AssetManager.TEXTURE_BINGO_WIN), Constants.BINGO_POSITION, asset);
                    board = new Scoreboard(projMatrix, type, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BOARD_75), asset.LoadTexture(AssetManager.TEXTURE_BOARD)), Constants.BOARD_POSITION, asset);

                    break;
                case (CardType.BALLS_80):
                    cardWidth = 4;
                    cardHeight = 4;
                    frameSizeX = 17.5f;
                    frameSizeY = 17.5f;
                    bingo.LoadSettings(ParticleType.FIRE, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.FIRE), asset.LoadParticleTexture(ParticleType.FIRE));
                    bingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_BINGO), asset.LoadTexture(AssetManager.TEXTURE_FIRE_WIN), Constants.BINGO_POSITION, asset);
                    board = new Scoreboard(projMatrix, type, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BOARD_80), asset.LoadTexture(AssetManager.TEXTURE_BOARD)), Constants.BOARD_POSITION, asset);

                    break;
                case (CardType.BALLS_90):
                    cardWidth = 9;
                    cardHeight = 3;
                    frameSizeX = 36.65f;
                    frameSizeY = 13.85f;
                    bingo.LoadSettings(ParticleType.BALL, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.BALL), asset.LoadParticleTexture(ParticleType.BALL));
                    bingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_BINGO), asset.LoadTexture(AssetManager.TEXTURE_BINGO_WIN), Constants.BINGO_POSITION, asset);
                    board = new Scoreboard(projMatrix, type, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BOARD_90), asset.LoadTexture(AssetManager.TEXTURE_BOARD)), Constants.BOARD_POSITION, asset);

                    break;
            }

            rand = new Random();

            Cursor worldCursor = new Cursor(graphics.GraphicsDevice, projMatrix, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_CURSOR), asset.LoadTexture(AssetManager.TEXTURE_CURSOR)));
            Mark cardMark = profile.GetCurrentMark();
            cardMark.color = Constants.INK_COLOR[(int)profile.GetCurrentInkColor()];

            DateTime timestamp = DateTime.Now;
            // Ticks are reduced modulo Int32.MaxValue - 1000 before up to 999 milliseconds are
            // added, so the sum always fits in an int.
            int seed = (int)((timestamp.Ticks) % (Int32.MaxValue - 1000)) + System.DateTime.Now.Millisecond;

            // A 90-ball game holds all its strips in one Card and places it at the first position
            // for its type.
            if (type == CardType.BALLS_90)
            {
                card = new Card[1];
                card[0] = new Card(graphics.GraphicsDevice, projMatrix, board, worldCursor, cardMark, 0, seed, asset, Constants.CARD_POSITION[(int)type][0], cardCount);
            }
            else
            {
                card = new Card[cardCount];

                for (int x = 0; x < card.Length; x++)
                {
                    // Card x is seeded with seed + x so each card gets a different layout, and it
                    // is placed at the x-th position listed for this card type.
                    card[x] = new Card(graphics.GraphicsDevice, projMatrix, board, worldCursor, cardMark, x, seed+x, asset, Constants.CARD_POSITION[(int)type][x]);
                }
            }

            ball = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BALL), asset.LoadTexture(AssetManager.TEXTURE_BALL));
            calledText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(FontType.WHITE_RABBIT, 512, 128,Constants.MENU_OPTION_SIZE, "Called", true, Constants.MENU_FONT_COLOR), Constants.LAST_CALLED_TEXT_POSITION, asset);
            patternBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.PATTERN_TEXT_POSITION, asset);
            noBingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, "No Bingo", true, Color.Red, Color.Black, Vector2.Zero), Constants.BINGO_POSITION, asset);
            bingoBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.BINGO_POSITION, asset);
            
            /* Xbox Live Events */
            session.GamerJoined += new EventHandler<GamerJoinedEventArgs>(NSGamerJoined);
            session.GamerLeft += new EventHandler<GamerLeftEventArgs>(NSGamerLeft);
            session.GameStarted += new EventHandler<GameStartedEventArgs>(NSGameStarted);
            session.GameEnded += new EventHandler<GameEndedEventArgs>(NSGameEnded);
            session.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(NSSessionEnded);

            // Presence is SinglePlayer for local sessions and Multiplayer otherwise.
            if (session.SessionType == NetworkSessionType.Local)
            {
                SetPresence(GamerPresenceMode.SinglePlayer);
            }
            else
            {
                SetPresence(GamerPresenceMode.Multiplayer);
            }

            menuRepeat = new Stopwatch();

            callTimer = new Stopwatch();
            // Starts the call clock at once, so the first number comes one call interval after the
            // screen opens.
            callTimer.Start();

            frameType = frame.GetParticleType();

            /* Create Substates */
            winMenu = new WinSubstate(parent,this);
            // The pause title is built by joining the parlor type and parlor name taken from
            // session properties 6 and 7.
            pauseMenu = new PauseSubstate(parent, this, Parlor.GetParlorType((ParlorType)session.SessionProperties[6].Value)+Parlor.GetParlorName((ParlorName)session.SessionProperties[7].Value));
            statMenu = new StatSubstate(parent, this);
            controlMenu = new ControlsSubstate(parent, this);
            optionMenu = new OptionSubstate(parent, this);
            tableMenu = new TableSubstate(parent, this, tableID);
            // The table picker opens as soon as the game screen starts.
            tableMenu.EnterState();
  
            /* Host and Client Data */
            if (session.IsHost == true)
            {
                // The host starts the round itself and broadcasts the seed.
                NewGameHost();
            }
            else
            {
                // A client asks the host for the full table listing. The host answers with a SEND
                // packet addressed to this client's Id.
                packetWriter.Write((byte)NetInfoType.TABLE);
                packetWriter.Write((byte)NetTableType.REQUEST);

                currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }

            /* In Game Sounds */
            audio.StopMusic();
            // Stops the menu music and starts the crowd sound for the game. QuitGame reverses
            // this.
            audio.StartCrowd();
        }

        /// <summary>
        /// Speaks the call for a drawn number. For 30, 75 and 80-ball games it speaks the column
        /// letter now and starts callNumberTimer, and Update speaks the number later.
        /// </summary>
        public void VoiceCall(int number)
        {
            CallLetter newLetter;
            switch(type)
            {
                //30 Ball Game calls the letters R/A/T
                case(CardType.BALLS_30):
                    // Numbers are split into bands by upper bound. In a 75-ball game, 47 is above
                    // 45 and at most 60, so it gets G; in a 30-ball game, 11 gets A.
                    if (number <= 10)
                        newLetter = CallLetter.R;
                    else if (number <= 20)
                        newLetter = CallLetter.A;
                    else
                        newLetter = CallLetter.T;
                    callNumberTimer.Reset();
                    callNumberTimer.Start();
                    audio.VoiceLetter(currentVoice, newLetter);
                    break;
                case(CardType.BALLS_75):
                    if (number <= 15)
                        newLetter = CallLetter.B;
                    else if (number <= 30)
                        newLetter = CallLetter.I;
                    else if (number <= 45)
                        newLetter = CallLetter.N;
                    else if (number <= 60)
                        newLetter = CallLetter.G;
                    else
                        newLetter = CallLetter.O;
                    callNumberTimer.Reset();
                    callNumberTimer.Start();
                    audio.VoiceLetter(currentVoice, newLetter);
                    break;
                case (CardType.BALLS_80):
                    if (number <= 20)
                        newLetter = CallLetter.F;
                    else if (number <= 40)
                        newLetter = CallLetter.I;
                    else if (number <= 60)
                        newLetter = CallLetter.R;
                    else
                        newLetter = CallLetter.E;
                    callNumberTimer.Reset();
                    callNumberTimer.Start();
                    audio.VoiceLetter(currentVoice, newLetter);
                    break;
                case (CardType.BALLS_90):
                    // 90-ball calls have no letters, so the number is spoken immediately and
                    // callNumberTimer is not started.
                    audio.VoiceNumber(currentVoice, number);
                    break;
            }
        }
        /// <summary>
        /// Gives every card the same new mark.
        /// </summary>
        public void UpdateMark(Mark newMark)
        {
            for (int x = 0; x < card.Length; x++)
            {
                card[x].mark = newMark;
            }
        }
        /// <summary>
        /// Applies a confirmed seat change for gamer newID. It removes that gamer from all tables,
        /// adjusts which gamers the local player sends voice to, adds the gamer to newTable, and
        /// refreshes the table menu. Out-of-range tables are ignored.
        /// </summary>
        public void UpdateTable(int newTable, byte newID)
        {
            NetworkGamer member;

            if (newTable < 0 || newTable >= tableID.Length)
            {
                return;
            }

            /* Remove the player from the old Table */
            if (newID == currentGamer.Id)
            {
                // Runs when the move is the local player's own. While the old seat is removed,
                // voice to everyone still at the old table is turned off; currentTable still holds
                // the old table here because it is updated only after this loop.
                for (int x = 0; x < tableID.Length; x++)
                {
                    tableID[x].Remove(newID);

                    if (x == currentTable)
                    {
                        for (int y = 0; y < tableID[x].Count; y++)
                        {
                            if (gamers.TryGetValue(tableID[x][y], out member))
                            {
                                if (member != null)
                                {
                                    //Stop talking to players at your old table
                                    currentGamer.EnableSendVoice(member, false);
                                }
                            }
                        }
                    }
                }
                currentTable = newTable;
            }
            else
            {
                // Runs when another gamer moves. That gamer is removed from every table and muted.
                // If they are joining our table, voice is turned back on below.
                for (int x = 0; x < tableID.Length; x++)
                {
                    tableID[x].Remove(newID);
                }

                if (gamers.TryGetValue(newID, out member))
                {
                    if (member != null)
                    {
                        //Stop talking to player leaving
                        currentGamer.EnableSendVoice(member, false);
                    }
                }
            }

            /* Add the id to the new Table */
            tableID[newTable].Add(newID);

            if (tableMenu.isActive == true)
            {
                tableMenu.ResetNames();
            }

            /* If you have not picked a table yet */
            if (currentTable == -1)
            {
                // With no table chosen yet, there is nobody to talk to.
                return;
            }
            
            /* If You changed your table */
            if (newID == currentGamer.Id)
            {
                // The local player has just moved, so voice goes on to everyone at the new table.
                // Their own Id is in the list too, but only ids found in gamers are used.
                for (int x = 0; x < tableID[currentTable].Count; x++)
                {
                    if (gamers.TryGetValue(tableID[currentTable][x], out member))
                    {
                        if (member != null)
                        {
                            //Talk to players at the new table
                            currentGamer.EnableSendVoice(member, true);
                        }
                    }
                }

                // Tells the table menu that the seat request succeeded.
                tableMenu.TableSuccess();
            }
            else /* If someone else joins your table */
            {
                // Another gamer's move affects voice only if they landed at our table.
                if (tableID[currentTable].Contains(newID))
                {
                    if (gamers.TryGetValue(newID, out member))
                    {
                        if (member != null)
                        {
                            //Talk to new player at your table
                            currentGamer.EnableSendVoice(member, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the host for a client's SET request. If the table index is valid and the table
        /// holds fewer than 8, the host broadcasts CONFIRM with the table and the gamer id and
        /// applies the change locally. Otherwise it sends FULL with the gamer id so that client can
        /// report the failure.
        /// </summary>
        public void CheckTable(int newTable, byte newID)
        {
            if (newTable >= 0 && newTable < tableID.Length && tableID[newTable].Count < 8)
            {
                packetWriter.Write((byte)NetInfoType.TABLE);
                packetWriter.Write((byte)NetTableType.CONFIRM);
                packetWriter.Write((byte)newTable);
                packetWriter.Write(newID);

                currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);

                UpdateTable(newTable, newID);
            }
            else
            {
                packetWriter.Write((byte)NetInfoType.TABLE);
                packetWriter.Write((byte)NetTableType.FULL);
                packetWriter.Write(newID);

                currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
        }
        /// <summary>
        /// The host seats itself directly, while a client has to ask the host.
        /// </summary>
        public void SetTable(int newTable)
        {
            if (session.IsHost)
            {
                SetTableHost(newTable);
            }
            else
            {
                SetTableClient(newTable);
            }
        }
        /// <summary>
        /// Sends a SET request and makes no local change. The seat only changes when the host's
        /// CONFIRM packet arrives in Update.
        /// </summary>
        public void SetTableClient(int newTable)
        {
            packetWriter.Write((byte)NetInfoType.TABLE);
            packetWriter.Write((byte)NetTableType.SET);
            packetWriter.Write((byte)newTable);

            currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
        }
        /// <summary>
        /// Seats the host without a round trip. newTable must be between 0 and 5, because it
        /// indexes tableID before any check is made. If the table already holds 8, the menu is told
        /// the request failed.
        /// </summary>
        public void SetTableHost(int newTable)
        {
            if (tableID[newTable].Count < 8)
            {
                currentTable = newTable;

                NetworkGamer member;
                for (int x = 0; x < tableID.Length; x++)
                {
                    // Remove returns true only for the table the host was sitting at, so only the
                    // players at that table are muted.
                    if (tableID[x].Remove(currentGamer.Id))
                    {
                        for (int y = 0; y < tableID[x].Count; y++)
                        {
                            if (gamers.TryGetValue(tableID[x][y], out member))
                            {
                                if (member != null)
                                    currentGamer.EnableSendVoice(member, false);
                            }
                        }
                    }
                }


                // Voice is enabled before the host's own Id is added, so this loop only covers the
                // other gamers at the table.
                for (int x = 0; x < tableID[currentTable].Count; x++)
                {
                    if (gamers.TryGetValue(tableID[currentTable][x], out member))
                    {
                        if (member != null)
                            currentGamer.EnableSendVoice(member, true);
                    }
                }

                tableID[currentTable].Add(currentGamer.Id);

                tableMenu.TableSuccess();

                if (tableMenu.isActive == true)
                    tableMenu.ResetNames();

                // Broadcasts the same CONFIRM a client request would produce, so other machines
                // apply the host's move through UpdateTable.
                packetWriter.Write((byte)NetInfoType.TABLE);
                packetWriter.Write((byte)NetTableType.CONFIRM);
                packetWriter.Write((byte)newTable);
                packetWriter.Write(currentGamer.Id);

                currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
            }
            else
            {
                tableMenu.TableFail();
            }
        }

        public override void EnterState()
        {
        }
        /// <summary>
        /// Clears all three particle systems, disposes the session if one exists, leaves this
        /// screen, and puts the menu music back in place of the crowd sound.
        /// </summary>
        public void QuitGame()
        {
            fire.Reset();
            bingo.Reset();
            frame.Reset();

            if (session != null)
            {
                session.Dispose();
            }

            parent.Pop();
            audio.StopCrowd();
            audio.StartMusic();
        }

        /// <summary>
        /// Deals fresh layouts to every card from a new time-based seed, offset by each card's
        /// index in the same way as in the constructor.
        /// </summary>
        void NewCards(){
            DateTime timestamp = DateTime.Now;
            int seed = (int)((timestamp.Ticks) % (Int32.MaxValue - 1000)) + System.DateTime.Now.Millisecond;

            for (int x = 0; x < card.Length; x++)
            {
                card[x].ResetCard(seed+x);
            }
        }
        /// <summary>
        /// Starts a round from the host's pattern, seed and call count. Both the host (with
        /// boardIndex 0) and clients run it. Calling board.CallNumber boardIndex times replays the
        /// host's calls, so a late joiner ends on the host's latest number.
        /// </summary>
        void NewGameClient(PatternType newType, Int32 newSeed, int boardIndex)
        {
            // Clears the previous winners, the win flags and the win menu. Marks are cleared, but
            // card layouts are kept.
            winners.Clear();

            gameOver = false;
            hasBingo = false;
            newPlayer = false;
            winMenu.isActive = false;

            for (int x = 0; x < card.Length; x++)
            {
                card[x].ResetMarks();
            }

            lastCalled = 0;

            currentPatternType = newType;
            // Rebuilds the pattern title, the pattern definition used for win checks, and the
            // pattern picture for the new pattern type.
            currentPatternText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(BaseState.defaultTitleFont, 512, 128, 2.0f, Constants.MENU_TITLE_SIZE, currentPatternType.String(), true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.PATTERN_TEXT_POSITION, asset);
            currentPattern = Pattern.GetPattern(type, currentPatternType);
            patternTexture = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_PATTERN), asset.LoadPattern(type, currentPatternType));

            // Stats are only counted in PlayerMatch sessions. A true return from
            // IncrementProfileStat sets the matching unlock flag.
            if (session.SessionType == NetworkSessionType.PlayerMatch)
            {
                switch (type)
                {
                    case (CardType.BALLS_30):
                        if (profile.IncrementProfileStat(StatType.GAMES_PLAYED_30))
                        {
                            unlockedMark = true;
                        }
                        break;
                    case (CardType.BALLS_75):
                        if (profile.IncrementProfileStat(StatType.GAMES_PLAYED_75))
                        {
                            unlockedMark = true;
                        }

                        break;
                    case (CardType.BALLS_80):
                        if (profile.IncrementProfileStat(StatType.GAMES_PLAYED_80))
                        {
                            unlockedMark = true;
                        }

                        break;
                    case (CardType.BALLS_90):
                        if (profile.IncrementProfileStat(StatType.GAMES_PLAYED_90))
                        {
                            unlockedMark = true;
                        }

                        break;
                }

                // CARDS_PLAYED goes up once for each card in play, so four cards add 4. Any of
                // those steps can set the table unlock.
                for (int x = 0; x < cardCount; x++)
                {
                    if (profile.IncrementProfileStat(StatType.CARDS_PLAYED))
                    {
                        unlockedTable = true;
                    }
                }

                // If anything was unlocked, the notice timer restarts and the notices show for
                // UNLOCKABLE_TIMER milliseconds.
                if (unlockedMark || unlockedTable)
                {
                    unlockableTimer.Reset();
                    unlockableTimer.Start();
                }

                profile.SaveProfile();
            }

            board.NewGame(newSeed);

            // If boardIndex is 12, this replays 12 calls and lastCalled ends as the 12th number.
            // With 0, lastCalled stays 0.
            for (int x = 0; x < boardIndex; x++)
            {
                lastCalled = board.CallNumber();
            }

            // A new round opens with the Eyesdown voice. A join after every number has been called
            // jumps straight to game over.
            if (boardIndex == 0)
            {
                audio.Voice(currentVoice, "Eyesdown");
            }
            else if (board.GameOver())
            {
                audio.Voice(currentVoice, "Gameover");
                gameOver = true;
            }

            // Resets all timers to a clean STOPPED state. The call clock restarts, so the next
            // number comes after a full interval minus any callOffset.
            callNumberTimer.Reset();
            timer.Reset();
            timerState = TimerState.STOPPED;
            callTimer.Reset();
            callTimer.Start();
        }
        /// <summary>
        /// Runs on the host only. It picks a random pattern allowed for the card type (for 75-ball,
        /// from the session's pattern list), starts the round locally with a fresh seed and no
        /// replayed calls, and then broadcasts SEED.
        /// </summary>
        void NewGameHost()
        {
            switch (type)
            {
                case (CardType.BALLS_30):
                    currentPatternType = Constants.BINGO_30_PATTERNS[rand.Next(0, Constants.BINGO_30_PATTERNS.Length)];
                    break;
                case (CardType.BALLS_75):
                    switch (patterns)
                    {
                        case (PatternList.NORMAL):
                            currentPatternType = Constants.BINGO_75_PATTERNS_NORMAL[rand.Next(0, Constants.BINGO_75_PATTERNS_NORMAL.Length)];
                            break;
                        case (PatternList.ADVANCED):
                            currentPatternType = Constants.BINGO_75_PATTERNS_ADVANCED[rand.Next(0, Constants.BINGO_75_PATTERNS_ADVANCED.Length)];
                            break;
                        case (PatternList.ALL):
                            currentPatternType = Constants.BINGO_75_PATTERNS_ALL[rand.Next(0, Constants.BINGO_75_PATTERNS_ALL.Length)];
                            break;
                    }
                    break;
                case (CardType.BALLS_80):
                    currentPatternType = Constants.BINGO_80_PATTERNS[rand.Next(0, Constants.BINGO_80_PATTERNS.Length)];
                    break;
                case (CardType.BALLS_90):
                    currentPatternType = Constants.BINGO_90_PATTERNS[rand.Next(0, Constants.BINGO_90_PATTERNS.Length)];
                    break;
            }

            DateTime timestamp = DateTime.Now;
            int seed = (int)((timestamp.Ticks) % (Int32.MaxValue - 1000)) + System.DateTime.Now.Millisecond;

            // The host applies the round to itself first, so board.seed and board.callIndex are
            // current when the packet below is written.
            NewGameClient(currentPatternType, seed, 0);

            /* Send Net Data */
            packetWriter.Write((byte)NetInfoType.SEED);
            // SEED packet layout: type byte, pattern byte, seed, call index, then the host's
            // call-clock milliseconds as a short. The receiver in Update reads the seed and call
            // index back as two Int32 values.
            packetWriter.Write((byte)currentPatternType);
            packetWriter.Write(board.seed);
            packetWriter.Write(board.callIndex);
            // The elapsed time is cast to a short, so values above 32767 ms wrap.
            packetWriter.Write((short)callTimer.ElapsedMilliseconds);

            currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
        }
        /// <summary>
        /// Checks the local player's claim on the selected card when Y is pressed. A valid claim
        /// broadcasts BINGO, adds the local gamertag to the winners and counts win stats. An
        /// invalid claim shows No Bingo and counts a miscall.
        /// </summary>
        void CheckForWin()
        {
            // Only one valid claim is allowed per round.
            if (hasBingo == true) return;

            // In 90-ball games every check runs on card[0], and the line-based checks also receive
            // currentCard to pick the strip.
            int cardIndex = currentCard;
            if (type == CardType.BALLS_90)
            {
                cardIndex = 0;
            }
            bool bWin = false;
            int index = -1;

            // Some checks return an index, where -1 means no match, and others return a bool. Both
            // are merged below. Any pattern not listed here is matched against the full pattern
            // picked for the round.
            switch (currentPatternType)
            {
                case (PatternType.ANY_LINE):
                    index = card[cardIndex].AnyLine();
                    break;
                case (PatternType.COVER_ALL):
                    bWin = card[cardIndex].CoverAll();
                    break;
                case (PatternType.HORIZONTAL_LINE):
                    index = card[cardIndex].AnyHorizontal();
                    break;
                case (PatternType.VERTICAL_LINE):
                    index = card[cardIndex].AnyVertical();
                    break;
                case (PatternType.DIAGONAL_LINE):
                    index = card[cardIndex].AnyDiagonal();
                    break;
                case (PatternType.POSTAGE_STAMP):
                    index = card[cardIndex].PostageStamp();
                    break;
                case (PatternType.TRIPLE_BINGO):
                    bWin = card[cardIndex].TripleBingo();
                    break;
                case (PatternType.ANY_TWO_LINES):
                    bWin = card[cardIndex].AnyTwoLines();
                    break;
                case (PatternType.ANY_THREE_LINES):
                    bWin = card[cardIndex].AnyThreeLines();
                    break;
                case (PatternType.ANY_FOUR_LINES):
                    bWin = card[cardIndex].AnyFourLines();
                    break;
                case (PatternType.ANY_LINE_90):
                    bWin = card[cardIndex].OneLine(currentCard);
                    break;
                case (PatternType.ANY_TWO_LINES_90):
                    bWin = card[cardIndex].TwoLines(currentCard);
                    break;
                case (PatternType.COVER_ALL_90):
                    bWin = card[cardIndex].FullHouse(currentCard);
                    break;
                default:
                    bWin = card[cardIndex].MatchPattern(currentPattern);
                    break;
            }


            // Restarts the result timer so the BINGO or NO_BINGO banner gets its full display
            // time.
            if (timer.IsRunning == false || gameOver == false)
            {
                timer.Reset();
                timer.Start();
            }

            if (bWin == true || index != -1)
            {
                // If someone else already won, the Winner voice and the pending number call are
                // skipped. The local win is still recorded and broadcast.
                if (!gameOver)
                {
                    callNumberTimer.Reset();
                    audio.Voice(currentVoice, "Winner");
                }
                timerState = TimerState.BINGO;
                hasBingo = true;
                gameOver = true;

                // A BINGO packet holds only the type byte. Receivers use the sender's gamertag as
                // the winner.
                packetWriter.Write((byte)NetInfoType.BINGO);
                currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);

                winners.Add(currentGamer.Gamertag);
                winMenu.NewWinner(currentGamer.Gamertag);

                if (session.SessionType == NetworkSessionType.PlayerMatch)
                {
                    switch (type)
                    {
                        case (CardType.BALLS_30):
                            if (profile.IncrementProfileStat(StatType.GAMES_WON_30))
                            {
                                unlockedInk = true;
                            }

                            break;
                        case (CardType.BALLS_75):
                            if (profile.IncrementProfileStat(StatType.GAMES_WON_75))
                            {
                                unlockedInk = true;
                            }

                            break;
                        case (CardType.BALLS_80):
                            if (profile.IncrementProfileStat(StatType.GAMES_WON_80))
                            {
                                unlockedInk = true;
                            }
                            break;
                        case (CardType.BALLS_90):
                            if (profile.IncrementProfileStat(StatType.GAMES_WON_90))
                            {
                                unlockedInk = true;
                            }
                            break;
                    }

                    // Winning on the fireball (the last called number being the board's fireball)
                    // also counts toward the FIREBALLS stat.
                    if (lastCalled == board.fireBall)
                    {
                        if (profile.IncrementProfileStat(StatType.FIREBALLS))
                            unlockedMark = true;
                    }

                    if (unlockedInk || unlockedMark)
                    {
                        unlockableTimer.Reset();
                        unlockableTimer.Start();
                    }
                }
            }
            else
            {
                // A miscall shows No Bingo until TIMER_LENGTH for NO_BINGO has passed. hasBingo
                // stays false, so the player can claim again.
                timerState = TimerState.NO_BINGO;

                if (session.SessionType == NetworkSessionType.PlayerMatch)
                {
                    profile.IncrementProfileStat(StatType.GAMES_MISCALLED);
                }

                hasBingo = false;
            }
        }

        //Xbox Live Calls
        void NSSessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            // When the session ends, the particles are cleared and the screen is closed.
            frame.Reset();
            fire.Reset();
            bingo.Reset();

            parent.Pop();
        }
        /// <summary>
        /// The handlers are removed one by one. Removing a newly created delegate works because C#
        /// delegates with the same target and method compare as equal.
        /// </summary>
        void NSGameEnded(object sender, GameEndedEventArgs e)
        {            
            session.GamerJoined -= new EventHandler<GamerJoinedEventArgs>(NSGamerJoined);
            session.GamerLeft -= new EventHandler<GamerLeftEventArgs>(NSGamerLeft);
            session.GameStarted -= new EventHandler<GameStartedEventArgs>(NSGameStarted);
            session.GameEnded -= new EventHandler<GameEndedEventArgs>(NSGameEnded);
            session.SessionEnded -= new EventHandler<NetworkSessionEndedEventArgs>(NSSessionEnded);

            frame.Reset();
            fire.Reset();
            bingo.Reset();

            parent.Pop();
        }
        void NSGameStarted(object sender, GameStartedEventArgs e)
        {
        }
        /// <summary>
        /// Forgets the departing gamer and removes them from every table.
        /// </summary>
        void NSGamerLeft(object sender, GamerLeftEventArgs e)
        {
            gamers.Remove(e.Gamer.Id);
            for (int x = 0; x < tableID.Length; x++)
            {
                tableID[x].Remove(e.Gamer.Id);
            }

            if (tableMenu.isActive == true)
            {
                tableMenu.ResetNames();
            }
        }
        /// <summary>
        /// Records each gamer as they arrive. Voice is always started muted, and seating later
        /// turns it on. When the arriving gamer is our signed-in player, they become currentGamer.
        /// </summary>
        void NSGamerJoined(object sender, GamerJoinedEventArgs e)
        {
            if (e.Gamer.IsLocal)
            {
                // Only the local gamer who matches the signed-in currentPlayer becomes
                // currentGamer, and every outgoing packet is sent from that gamer.
                if (((LocalNetworkGamer)e.Gamer).SignedInGamer == currentPlayer)
                {
                    currentGamer = ((LocalNetworkGamer)e.Gamer);

                    foreach (NetworkGamer member in gamers.Values)
                    {
                        currentGamer.EnableSendVoice(member, false);
                    }
                }
            }
            else
            {
                // currentGamer can still be null if remote gamers are announced before the local
                // one, so muting is skipped in that case.
                if (currentGamer != null)
                {
                    currentGamer.EnableSendVoice(e.Gamer, false);
                }

                // The host resends the current round in a SEED packet so the newcomer can replay
                // to the same call count. Players already mid-round ignore it because gameOver and
                // newPlayer are false for them.
                if (session.IsHost)
                {
                    packetWriter.Write((byte)NetInfoType.SEED);
                    packetWriter.Write((byte)currentPatternType);
                    packetWriter.Write(board.seed);
                    packetWriter.Write(board.callIndex);
                    packetWriter.Write((short)callTimer.ElapsedMilliseconds);

                    currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                }
            }

            gamers.Add(e.Gamer.Id, e.Gamer);
        }

        /// <summary>
        /// Host reply to a table REQUEST. Layout: TABLE, SEND, the requester's Id, then for each of
        /// the six tables a count byte followed by that many gamer ids. Every receiver gets it, but
        /// only the requester applies it.
        /// </summary>
        public void SendTables(byte requester)
        {
            packetWriter.Write((byte)NetInfoType.TABLE);
            packetWriter.Write((byte)NetTableType.SEND);

            packetWriter.Write(requester);
            for (int x = 0; x < tableID.Length; x++)
            {
                packetWriter.Write((byte)tableID[x].Count);
                for (int y = 0; y < tableID[x].Count; y++)
                {
                    packetWriter.Write(tableID[x][y]);
                }
            }

            currentGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
        }
        /// <summary>
        /// Replaces all six table lists with the listing in the packet currently being read. It
        /// must be called right after the requester byte has been read.
        /// </summary>
        public void ResetTables()
        {
            for (int x = 0; x < tableID.Length; x++)
            {
                byte tableSize = packetReader.ReadByte();
                tableID[x].Clear();
                for (int y = 0; y < tableSize; y++)
                {
                    byte memberID = packetReader.ReadByte();

                    tableID[x].Add(memberID);
                }
            }
            if (tableMenu.isActive == true)
            {
                tableMenu.ResetNames();
            }
        }
        /// <summary>
        /// Chooses a layout by how many notices are active. All three use positions 0 to 2, any two
        /// use positions 3 and 4, and a single notice uses position 0. Each notice draws the shared
        /// background first and then its text at the same spot.
        /// </summary>
        public void DrawUnlockables()
        {
            //Draw All
            if (unlockedInk && unlockedMark && unlockedTable)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
                unlockInk.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[1], 1.0f);
                unlockMark.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[1], 1.0f);
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[2], 1.0f);
                unlockTable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[2], 1.0f);
            }
            else if (unlockedInk && unlockedMark)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockInk.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
                unlockMark.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
            }
            else if (unlockedInk && unlockedTable)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockInk.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
                unlockTable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
            }
            else if (unlockedMark && unlockedTable)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockMark.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[3], 1.0f);
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
                unlockTable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[4], 1.0f);
            }
            else if (unlockedInk)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
                unlockInk.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
            }
            else if (unlockedMark)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
                unlockMark.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
            }
            else if (unlockedTable)
            {
                unlockable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
                unlockTable.Draw(viewMatrix, projMatrix, Constants.UNLOCKABLE_POSITION[0], 1.0f);
            }
        }

        public override void Draw()
        {
            // Rebuilt every frame, because the bumpers and the right stick change the camera.
            viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());

            /* For Transparency */
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            fire.SetCamera(viewMatrix, projMatrix);
            bingo.SetCamera(viewMatrix, projMatrix);
            frame.SetCamera(viewMatrix, projMatrix);

            // In STRICT games the cards are drawn without the current pattern; other atmospheres
            // pass the pattern to the card's Draw.
            for (int x = 0; x < card.Length; x++)
            {
                if (currentAtmosphere == Atmosphere.STRICT)
                {
                    card[x].Draw(viewMatrix, projMatrix, currentCard, currentX, currentY, null);
                }
                else
                {
                    card[x].Draw(viewMatrix, projMatrix, currentCard, currentX, currentY, currentPattern);
                }
            }

            board.Draw(viewMatrix, projMatrix);
            ball.Draw(ref viewMatrix, Constants.LAST_CALLED_BALL, 1.0f);

            // Called number n is drawn with textures[n - 1].
            if (lastCalled != 0)
                textures[lastCalled - 1].Draw(ref viewMatrix, Constants.LAST_CALLED_POSITION, 1.0f);

            // patternTexture is null until the first round starts, so the pattern title and border
            // are drawn only after that.
            if (patternTexture != null)
            {
                patternTexture.Draw(ref viewMatrix, Constants.PATTERN_TEXTURE_POSITION, 1.0f);
                patternBorder.Draw(viewMatrix, projMatrix, false, 1.0f);
                currentPatternText.Draw(viewMatrix, projMatrix, false, 1.0f);
            }

            // The win banner is drawn in BINGO. NO_BINGO draws a border behind the red No Bingo
            // text.
            if(timerState == TimerState.BINGO)
            {
                bingoText.Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            else if(timerState == TimerState.NO_BINGO)
            {
                bingoBorder.Draw(viewMatrix, projMatrix, false, false);
                noBingoText.Draw(viewMatrix, projMatrix, false, 1.0f);
            }

            /*turn off transparency*/
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;

            frame.Draw();
            bingo.Draw();
            fire.Draw();

            // Only one overlay is drawn, in the same order of priority Update uses for input. The
            // zoom prompt shows only when no menu is open.
            if (optionMenu.isActive) optionMenu.Draw();
            else if (statMenu.isActive) statMenu.Draw();
            else if (controlMenu.isActive) controlMenu.Draw();
            else if (tableMenu.isActive) tableMenu.Draw();
            else if (pauseMenu.isActive) pauseMenu.Draw();
            else if (winMenu.isActive) winMenu.Draw();
            else if (zoomTimer.IsRunning)
            {
                graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                zoomBorder.Draw(zoomView, projMatrix, false, 1.0f);
                zoomText.Draw(zoomView, projMatrix, false, 1.0f);

                graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            }

            // Blending is turned on again because unlock notices can appear over any overlay.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            if (unlockableTimer.IsRunning)
            {
                DrawUnlockables();
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }
        /// <summary>
        /// Runs once per frame: timers, number calling, the result-state machine, substate or input
        /// handling, received packets, the session update, and particles.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if(zoomTimer.ElapsedMilliseconds >= Constants.ZOOM_TIMER)
            {
                zoomTimer.Reset();
            }

            if (unlockableTimer.ElapsedMilliseconds >= Constants.UNLOCKABLE_TIMER)
            {
                unlockedInk = false;
                unlockedMark = false;
                unlockedTable = false;
                unlockableTimer.Reset();
            }

            // Speaks the number after its letter. VoiceCall starts callNumberTimer, and claims,
            // new rounds or incoming BINGO packets reset it, which stops the number from being
            // spoken.
            if (callNumberTimer.ElapsedMilliseconds >= Constants.VOICE_NUMBER_TIMER[(int)currentVoice])
            {
                audio.VoiceNumber(currentVoice, lastCalled);
                callNumberTimer.Reset();
            }

            // callOffset shortens only this interval. If the interval is 5000 ms and the host's
            // clock read 1200 ms, the client's first call comes after 3800 ms.
            if (callTimer.ElapsedMilliseconds >= Constants.CALL_SPEED[(int)currentSpeed] - callOffset)
            {
                callOffset = 0;
                // Numbers are called only while the board still has numbers and no win or game
                // over has happened.
                if (!board.GameOver() && !gameOver)
                {
                    lastCalled = board.CallNumber();
                    VoiceCall(lastCalled);
                }

                // Once the board runs out of numbers, the round ends only after callTimer reaches
                // END_GAME_TIMER. Until then the call clock keeps running, so this check repeats
                // each frame.
                if(board.GameOver())
                {
                    if (callTimer.ElapsedMilliseconds >= Constants.END_GAME_TIMER)
                    {
                        if (!gameOver)
                        {
                            audio.Voice(currentVoice, "Gameover");
                            gameOver = true;
                        }

                        timer.Reset();
                        timer.Start();
                        timerState = TimerState.GAME_END;
                        winMenu.EnterState();

                        callTimer.Reset();
                        callTimer.Start();
                    }
                }
                else
                {
                    // After a normal call the clock restarts for the next interval.
                    callTimer.Reset();
                    callTimer.Start();
                }
            }


            // State flow: BINGO becomes GAME_END and opens the win menu; GAME_END on the host
            // starts the next round; NO_BINGO returns to STOPPED. Clients leave GAME_END when the
            // host's SEED packet arrives.
            switch (timerState)
            {
                case(TimerState.GAME_END):
                    // Only the host starts the next round. Clients stay in GAME_END until the SEED
                    // packet arrives.
                    if (session.IsHost &&
                        timer.ElapsedMilliseconds >= Constants.TIMER_LENGTH[(int)timerState])
                    {
                        timer.Reset();
                        timerState = TimerState.STOPPED;

                        NewGameHost();
                    }
                    break;
                // The win banner stays up for TIMER_LENGTH[BINGO]. The timer then restarts and the
                // GAME_END wait begins.
                case (TimerState.BINGO):
                    if (timer.ElapsedMilliseconds >= Constants.TIMER_LENGTH[(int)timerState])
                    {
                        timer.Reset();
                        timer.Start();
                        timerState = TimerState.GAME_END;

                        winMenu.EnterState();
                    }
                    break;
                case (TimerState.NO_BINGO):
                    if (timer.ElapsedMilliseconds >= Constants.TIMER_LENGTH[(int)timerState])
                    {
                        timer.Reset();
                        timerState = TimerState.STOPPED;
                    }
                    break;
            }

            // The first active substate takes that frame's update in the same order as Draw.
            // Cursor and game buttons work only when no menu is open.
            if (optionMenu.isActive)
            {
                optionMenu.Update(gameTime);
            }
            else if (statMenu.isActive)
            {
                statMenu.Update(gameTime);
            }
            else if (controlMenu.isActive)
            {
                controlMenu.Update(gameTime);
            }
            else if (tableMenu.isActive)
            {
                tableMenu.Update(gameTime);
            }
            else if (pauseMenu.isActive)
            {
                pauseMenu.Update(gameTime);
            }
            else if (winMenu.isActive)
            {
                winMenu.Update(gameTime);
            }
            else
            {
                HandleInput(gameTime);
            }

            // The session can be disposed elsewhere, and this catches that on the next frame.
            if (session.IsDisposed == true)
            {
                QuitGame();
            }

            /* Xbox Live Updates */
            while (currentGamer != null && currentGamer.IsDataAvailable)
            {
                // Reads every queued packet. The first byte selects the packet kind, and each case
                // must read exactly that kind's fields.
                NetworkGamer sender;
                currentGamer.ReceiveData(packetReader, out sender);

                // Packets whose sender is a local gamer are skipped.
                if (!sender.IsLocal){
                    NetInfoType dataType = (NetInfoType)packetReader.ReadByte();
                    switch (dataType)
                    {
                        case (NetInfoType.SEED):
                            // A SEED packet starts a new round only when this player has finished
                            // the last one or has just joined, and the host's elapsed call time
                            // becomes the catch-up offset.
                            if (gameOver || newPlayer)
                            {
                                NewGameClient((PatternType)packetReader.ReadByte(), packetReader.ReadInt32(), packetReader.ReadInt32());
                                callOffset = packetReader.ReadInt16();
                            }
                            else
                            {
                                // Otherwise the fields are read and discarded, so the round in
                                // progress is left unchanged.
                                packetReader.ReadByte();
                                packetReader.ReadInt32();
                                packetReader.ReadInt32();
                                packetReader.ReadInt16();
                            }

                            break;
                        // Every BINGO packet adds its sender to the winners. Only the first win of
                        // the round plays the voice, cancels the pending number call and restarts
                        // the result timer.
                        case (NetInfoType.BINGO):
                            winners.Add(sender.Gamertag);
                            winMenu.NewWinner(sender.Gamertag);

                            // Later winners in the same round are listed without restarting the
                            // banner timer.
                            if (!gameOver)
                            {
                                audio.Voice(currentVoice, "Winner");
                                callNumberTimer.Reset();
                                timer.Reset();
                                timer.Start();
                                gameOver = true;
                            }

                            timerState = TimerState.BINGO;
                            break;
                        case (NetInfoType.TABLE):
                            NetTableType tableType = (NetTableType)packetReader.ReadByte();
                            switch (tableType)
                            {
                                // Only the host answers a seating request, sending the listing
                                // back to the requester's Id.
                                case (NetTableType.REQUEST):
                                    if (session.IsHost == true)
                                        SendTables(sender.Id);
                                    break;
                                // The listing is applied only by the gamer it is addressed to.
                                // Everyone else reads past the table data without changing their
                                // lists.
                                case (NetTableType.SEND):
                                    byte newID = packetReader.ReadByte();

                                    if (currentGamer.Id == newID)
                                    {
                                        ResetTables();
                                    }
                                    else
                                    {
                                        for (int x = 0; x < tableID.Length; x++)
                                        {
                                            byte tableSize = packetReader.ReadByte();
                                            for (int y = 0; y < tableSize; y++)
                                            {
                                                packetReader.ReadByte();
                                            }
                                        }
                                    }
                                    break;
                                // Only the host acts on SET. Other receivers just read past the
                                // table byte.
                                case (NetTableType.SET):
                                    if (session.IsHost == true)
                                        CheckTable(packetReader.ReadByte(), sender.Id);
                                    else
                                        packetReader.ReadByte();
                                    break;
                                // FULL names the gamer who was refused, and only that gamer's
                                // table menu shows the failure.
                                case (NetTableType.FULL):
                                    byte id = packetReader.ReadByte();

                                    if (currentGamer.Id == id)
                                    {
                                        tableMenu.TableFail();
                                    }
                                    break;
                                // The CONFIRM fields are read in order, table then gamer id, which
                                // matches the arguments of UpdateTable.
                                case (NetTableType.CONFIRM):
                                    UpdateTable(packetReader.ReadByte(), packetReader.ReadByte());
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // Any exception from session.Update ends the game. An error box is shown if the Guide
            // is not already open, and any failure to show it is ignored so QuitGame still runs.
            if (!session.IsDisposed)
            {
                try
                {
                    session.Update();
                }
                catch (Exception)
                {
                    try {
                        if (Guide.IsVisible == false)
                        {
                            Guide.BeginShowMessageBox("Error", "A network error occurred. Please create or join a new network game.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    
                    if (session != null)
                        QuitGame();
                }
            }

            // Each frame while the last called number is the board's fireball, fire particles are
            // emitted at the fireball position.
            if (lastCalled == board.fireBall)
            {
                fire.UpdateFire(8, Constants.FIRE_BALL_POSITION);
            }

            // Win particles for each card type, emitted every frame while in BINGO: a rat on every
            // other frame for 30-ball, a glow around the board for 75 and 90-ball, and four flames
            // for 80-ball.
            if (timerState == TimerState.BINGO)
            {
                switch (type)
                {
                    case (CardType.BALLS_30):
                        if (newRat)
                        {
                            bingo.UpdateFire(1, board.position - new Vector3(0, 0, 0));
                        }
                        newRat = !newRat;
                        break;
                    case (CardType.BALLS_75):
                        bingo.UpdateGlow(2, 1, board.position, 37.5f, 12.5f);
                        break;
                    case (CardType.BALLS_80):
                        bingo.UpdateFire(4, board.position - new Vector3(15, 0, 4));
                        bingo.UpdateFire(4, board.position - new Vector3(5, 0, -4));
                        bingo.UpdateFire(4, board.position - new Vector3(-5, 0, 4));
                        bingo.UpdateFire(4, board.position - new Vector3(-15, 0, -4));
                        break;
                    case (CardType.BALLS_90):
                        bingo.UpdateGlow(2, 1, board.position, 37.5f, 12.5f);
                        break;
                }
            }

            // Draws the frame effect around the selected card. For 90-ball the position comes from
            // CARD_POSITION_90 for the selected strip, and the effect gets larger first arguments
            // than for other card types.
            switch (frameType)
            {
                case (ParticleType.GLOW):
                    if (type != CardType.BALLS_90)
                    {
                        frame.UpdateGlow(2, 2, card[currentCard].position, frameSizeX, frameSizeY);
                    }
                    else
                    {
                        frame.UpdateGlow(4, 2, Constants.CARD_POSITION_90[currentCard], frameSizeX, frameSizeY);
                    }
                    break;
                case (ParticleType.CHASE):
                    if (type != CardType.BALLS_90)
                    {
                        frame.UpdateFrame(1, 1, card[currentCard].position, frameSizeX, frameSizeY);
                    }
                    else
                    {
                        frame.UpdateFrame(2, 1, Constants.CARD_POSITION_90[currentCard], frameSizeX, frameSizeY);
                    }
                    break;
            }
        }

        /// <summary>
        /// Marks the cell under the cursor. In CASUAL games the card's MarkSpotIfCalled is used and
        /// is given the pattern; other atmospheres use MarkSpot. For 90-ball games card[0] is
        /// marked, with currentCard choosing the strip.
        /// </summary>
        public override void Button_A_Pressed()
        {
            audio.PlaySound("mark");
            if (type != CardType.BALLS_90)
            {
                if (currentAtmosphere == Atmosphere.CASUAL)
                {
                    card[currentCard].MarkSpotIfCalled(currentCard, currentX, currentY, currentPattern);
                }
                else
                {
                    card[currentCard].MarkSpot(currentCard, currentX, currentY);
                }
            }
            else
            {
                if (currentAtmosphere == Atmosphere.CASUAL)
                {
                    card[0].MarkSpotIfCalled(currentCard, currentX, currentY, currentPattern);
                }
                else
                {
                    card[0].MarkSpot(currentCard, currentX, currentY);
                }
            }            
        }
        public override void Button_Back_Pressed()
        {
            audio.ToggleCrowd();
        }
        public override void Button_Y_Pressed()
        {
            CheckForWin();
        }
        public override void Button_X_Pressed()
        {
        }
        public override void Button_B_Pressed()
        {
        }
        public override void Button_Start_Pressed()
        {
            audio.PlaySound("select");
            pauseMenu.EnterState();              
        }
        /// <summary>
        /// Moves to the previous card and wraps to the last one. In 90-ball games the count comes
        /// from card[0].cardCount instead of the array length; for example, with 3 strips, going
        /// back from 0 lands on 2.
        /// </summary>
        public override void Button_Left_Trigger_Pressed()
        {   
            currentCard--;
            if (type != CardType.BALLS_90)
            {
                if (currentCard < 0)
                    currentCard = card.Length - 1;
            }
            else
            {
                if (currentCard < 0)
                    currentCard = card[0].cardCount - 1;
            }

            // With a single card, the selection cannot change, so no sound plays and the frame is
            // not reset.
            if (cardCount != 1)
            {
                audio.PlaySound("menuSlide");
                frame.Reset();
            }
        }
        public override void Button_Right_Trigger_Pressed()
        {
            currentCard++;
            if (type != CardType.BALLS_90)
            {
                if (currentCard >= card.Length)
                    currentCard = 0;
            }
            else
            {
                if (currentCard >= card[0].cardCount)
                    currentCard = 0;
            }

            if (cardCount != 1)
            {
                audio.PlaySound("menuSlide");
                frame.Reset();
            }
        }
        public override void Button_Left_Bumper_Pressed()
        {
            camera.moveIn(5f);
        }
        public override void Button_Right_Bumper_Pressed()
        {
            camera.moveOut(5f);
        }
        public override void Button_Right_Stick_Pressed()
        {
            camera.reset();
        }
        /// <summary>
        /// The cursor wraps around the grid. On a 5 x 5 card, moving down from row 4 goes to row 0,
        /// and the other directions wrap the same way.
        /// </summary>
        public override void Button_Down_Pressed()
        {
            currentY++;
            if (currentY >= cardHeight)
            {
                currentY = 0;
            }
        }
        public override void Button_Up_Pressed()
        {
            currentY--;
            if (currentY < 0)
            {
                currentY = cardHeight - 1;
            }
        }
        public override void Button_Left_Pressed()
        {
            currentX--;
            if (currentX < 0)
            {
                currentX = cardWidth - 1;
            }
        }
        public override void Button_Right_Pressed()
        {
            currentX++;
            if (currentX >= cardWidth)
            {
                currentX = 0;
            }
        }
    }
}
