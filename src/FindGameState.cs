/*
 * Searches for joinable bingo sessions, either online player matches or system-link games, and
 * lists up to six at a time as menu entries. The selected session's card, speed, atmosphere,
 * pattern, caller and player count are shown beside the list. The constructor builds every texture
 * and checks online privileges. Update then starts an asynchronous find, FinishRetrieve stores the
 * result through a callback, and a later Update calls PopulateMenu, which opens the first window
 * and calls ResetMenu. The button handlers move currentMenu and the minMenu..maxMenu window and
 * then call ResetMenu again. StateChange hands the chosen session to FindCardState, and every
 * failure shows a message box, disposes sessions and pops this state.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
#endregion

namespace BingoParty
{
    public class FindGameState : BaseMenuState
    {
        /// <summary>
        /// Stays null until NetworkSession.EndFind succeeds in FinishRetrieve. Update polls for it
        /// becoming non-null, and every path that leaves the screen disposes it first.
        /// </summary>
        AvailableNetworkSessionCollection sessions;

        /// <summary>
        /// minMenu and maxMenu are the session indices shown in the six menu slots, and session x
        /// is drawn in slot x - minMenu. Both stay -1 until PopulateMenu runs, so each draw loop
        /// visits slot 0 once with x = -1, which never equals currentMenu.
        /// </summary>
        int minMenu;
        int maxMenu;

        /// <summary>
        /// PlayerMatch searches online and checks online privileges, while any other value searches
        /// with SystemLink. It also chooses the menu title.
        /// </summary>
        NetworkSessionType sessionType;

        /// <summary>
        /// A text label drawn next to the speed image, and only when a speed is selected.
        /// </summary>
        private MenuOption speedText;
        /// <summary>
        /// Each array holds the display choices for one session setting. ResetMenu picks the entry
        /// to show using the matching current* index.
        /// </summary>
        private MenuOption[] speed;
        private MenuOption[] atmosphere;
        private MenuOption[] pattern;
        private MenuOption[] card;
        private MenuOption[] caller;

        /// <summary>
        /// Shows the selected session's gamer count. It has no text until ResetMenu runs.
        /// </summary>
        private MenuOption count;

        /// <summary>
        /// Each index is -1 until ResetMenu reads the selected session, and Draw skips any setting
        /// still at -1.
        /// </summary>
        private int currentSpeed;
        private int currentAtmosphere;
        private int currentPattern;
        private int currentCard;
        private int currentCaller;

        /// <summary>
        /// True from the moment the find starts until PopulateMenu has used its result.
        /// </summary>
        private bool searching;
        /// <summary>
        /// Set in the constructor but acted on only in the first Update, which shows the error and
        /// pops the state.
        /// </summary>
        private bool notAllowed;

        public FindGameState(StateManager newParent, NetworkSessionType newSession)
            : base(newParent)
        {
            sessionType = newSession;
            showSidebar = true;

            searching = false;

            // -1 hides the speed display until a session is selected.
            currentSpeed = -1;

                // ResetMenu fills this array in reverse order: speed[4] is shown for a session
                // speed value of 0, and speed[0] for a value of 4.
                speed = new MenuOption[5];
                speed[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_SPEED_1), Constants.FIND_SPEED_POSITION, asset);
                speed[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_SPEED_2), Constants.FIND_SPEED_POSITION, asset);
                speed[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_SPEED_3), Constants.FIND_SPEED_POSITION, asset);
                speed[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_SPEED_4), Constants.FIND_SPEED_POSITION, asset);
                speed[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_SPEED_5), Constants.FIND_SPEED_POSITION, asset);
                speedText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, 512,
                    128, 2.5f, Constants.MENU_OPTION_SIZE, "Speed", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Constants.FIND_SPEED_POSITION, asset);
            currentAtmosphere = -1;
                atmosphere = new MenuOption[3];
                atmosphere[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Casual", true, Constants.MENU_FONT_COLOR), Constants.FIND_ATMOSPHERE_POSITION, asset);
                atmosphere[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Relaxed", true, Constants.MENU_FONT_COLOR), Constants.FIND_ATMOSPHERE_POSITION, asset);
                atmosphere[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Strict", true, Constants.MENU_FONT_COLOR), Constants.FIND_ATMOSPHERE_POSITION, asset);
            currentPattern = -1;
                pattern = new MenuOption[3];
                pattern[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Normal Patterns", true, Constants.MENU_FONT_COLOR), Constants.FIND_PATTERN_POSITION, asset);
                pattern[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Adv. Patterns", true, Constants.MENU_FONT_COLOR), Constants.FIND_PATTERN_POSITION, asset);
                pattern[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "All Patterns", true, Constants.MENU_FONT_COLOR), Constants.FIND_PATTERN_POSITION, asset);
            currentCard = -1;
                // The array order must match the values stored in session property 0, because that
                // value is used directly as the index.
                card = new MenuOption[4];
                card[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Rat (30 Ball)", true, Constants.MENU_FONT_COLOR), Constants.FIND_CARD_POSITION, asset);
                card[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Bingo (75 Ball)", true, Constants.MENU_FONT_COLOR), Constants.FIND_CARD_POSITION, asset);
                card[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Fire (80 Ball)", true, Constants.MENU_FONT_COLOR), Constants.FIND_CARD_POSITION, asset);
                card[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "House (90 Ball)", true, Constants.MENU_FONT_COLOR), Constants.FIND_CARD_POSITION, asset);
            currentCaller = -1;
                // The entry is chosen by session property 2, used directly as the index.
                caller = new MenuOption[4];
                caller[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Male Caller", true, Constants.MENU_FONT_COLOR), Constants.FIND_CALLER_POSITION, asset);
                caller[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Female Caller", true, Constants.MENU_FONT_COLOR), Constants.FIND_CALLER_POSITION, asset);
                caller[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "Robot Caller", true, Constants.MENU_FONT_COLOR), Constants.FIND_CALLER_POSITION, asset);
                caller[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512,
                    128, Constants.MENU_OPTION_SIZE, "No Caller", true, Constants.MENU_FONT_COLOR), Constants.FIND_CALLER_POSITION, asset);
            // Created without a texture; ResetMenu supplies the "N Players" text.
            count = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.FIND_COUNT_POSITION, asset);

            // Only the title text differs between the two search types.
            if (sessionType == NetworkSessionType.PlayerMatch)
            {
                menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512,
                    128, 2.5f, Constants.MENU_TITLE_SIZE, "Live Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.MENU_TITLE_POSITION, asset);
            }
            else
            {
                menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512,
                    128, 2.5f, Constants.MENU_TITLE_SIZE, "Link Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.MENU_TITLE_POSITION, asset);
            }

            // Six slots at fixed MENU_POSITION entries, with no text yet. ResetMenu adds text only
            // to slots 0..maxMenu-minMenu, and slots left untextured are skipped or drawn as
            // shadows.
            menuOption = new MenuOption[6];
                menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[0], asset);
                menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[1], asset);
                menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[2], asset);
                menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[3], asset);
                menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[4], asset);
                menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[5], asset);
            // The sidebar keeps this text until PopulateMenu either clears it or replaces it with
            // "No games".
            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), text.CreateText(defaultFont, 768, 768,
                Constants.MENU_OPTION_SIZE, "Searching...", true, Constants.MENU_FONT_COLOR), Constants.MENU_SIDEBAR_POSITION, asset);

            // currentMenu is a session index rather than a slot index, and it starts on the first
            // session found.
            currentMenu = 0;
            minMenu = -1;
            maxMenu = -1;

            // Only online play needs the AllowOnlineSessions privilege, so system-link searches
            // never set notAllowed.
            if (sessionType == NetworkSessionType.PlayerMatch && !currentPlayer.Privileges.AllowOnlineSessions)
            {
                notAllowed = true;
            }
            else
            {
                notAllowed = false;
            }

            // Sets the presence to looking for games while this screen is open.
            SetPresence(GamerPresenceMode.LookingForGames);
        }

        /// <summary>
        /// After the base drawing, draws the selected session's details with alpha blending on. It
        /// turns blending off again when done.
        /// </summary>
        public override void Draw()
        {
            base.Draw();

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Each detail is drawn only once ResetMenu has set its index. count is drawn every
            // frame, even before it has text.
            if (currentSpeed != -1)
            {
                speed[currentSpeed].Draw(viewMatrix, projMatrix, false, 1.0f);
                speedText.Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            if (currentPattern != -1)
            {
                pattern[currentPattern].Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            if (currentCard != -1)
            {
                card[currentCard].Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            if (currentAtmosphere != -1)
            {
                atmosphere[currentAtmosphere].Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            count.Draw(viewMatrix, projMatrix, false, 1.0f);
            if (currentCaller != -1)
            {
                caller[currentCaller].Draw(viewMatrix, projMatrix, false, 1.0f);
            }
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;	
        }

        /// <summary>
        /// Walks the visible window by session index and draws each entry in its slot. For example,
        /// with minMenu 3 and currentMenu 5, slot 2 gets the glowing selected background.
        /// </summary>
        protected override void DrawMenu()
        {
            for (int x = minMenu; x <= maxMenu; x++)
            {
                // Checks the texture because the first pass, with x = -1, can reach slot 0 before
                // ResetMenu has given it text.
                if (menuOption[x - minMenu].Texture != null)
                {
                    if (x == currentMenu)
                    {
                        // glowIn decides whether the selected background's alpha rises with
                        // glowAmount or falls as its complement, which gives a pulsing effect.
                        if (glowIn)
                        {
                            selected.Draw(viewMatrix, projMatrix, menuOption[x - minMenu].position, false, glowAmount);
                        }
                        else
                        {
                            selected.Draw(viewMatrix, projMatrix, menuOption[x - minMenu].position, false, 1.0f - glowAmount);
                        }

                        menuOption[x - minMenu].Draw(viewMatrix, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(viewMatrix, projMatrix, menuOption[x - minMenu].position, 1.0f);
                        menuOption[x - minMenu].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }

            // When there are fewer than six sessions, the unused slots keep a null Texture and are
            // drawn here as half-alpha empty backgrounds.
            if (showShadows)
            {
                for (int x = 0; x < 6; x++)
                {
                    if (menuOption[x].Texture == null)
                    {
                        unselected.Draw(viewMatrix, projMatrix, Constants.MENU_POSITION[x], 0.5f);
                    }
                }
            }
        }
        /// <summary>
        /// Works like DrawMenu, but rotates every slot about the X axis during a menu transition
        /// and draws the selection without any glow.
        /// </summary>
        protected override void DrawRotatingMenu()
        {
            Matrix rotateTransform;
            // Rotating in starts a quarter turn away and subtracts up to 90 degrees as menuTimer
            // advances. Rotating out turns from flat toward -120 degrees.
            if (!rotateOut)
            {
                rotateTransform = Matrix.CreateRotationX(MathHelper.PiOver2 - MathHelper.ToRadians((menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER) * 90.0f));
            }
            else
            {
                rotateTransform = Matrix.CreateRotationX(0.0f - MathHelper.ToRadians((menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER) * 120.0f));
            }

            for (int x = minMenu; x <= maxMenu; x++)
            {
                if (menuOption[x - minMenu].Texture != null)
                {
                    if (x == currentMenu)
                    {
                        selected.Draw(rotateTransform, viewMatrix, projMatrix, menuOption[x - minMenu].position, 1.0f);

                        menuOption[x - minMenu].Draw(rotateTransform, viewMatrix, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(rotateTransform, viewMatrix, projMatrix, menuOption[x - minMenu].position, 1.0f);
                        menuOption[x - minMenu].Draw(rotateTransform, viewMatrix, projMatrix, false, false);
                    }
                }
            }

            if (showShadows)
            {
                for (int x = 0; x < 6; x++)
                {
                    if (menuOption[x].Texture == null)
                    {
                        unselected.Draw(rotateTransform, viewMatrix, projMatrix, Constants.MENU_POSITION[x], 0.5f);
                    }
                }
            }
        }

        /// <summary>
        /// Runs as a small state machine. A privilege failure shows a message and pops. With a
        /// gamer signed in, a find is started once, and its result is loaded once when it arrives.
        /// Without any signed-in gamer, sessions is released and the state pops.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (notAllowed)
            {
                // Cleared first so the message and the Pop happen only once.
                notAllowed = false;
                // The visibility check and the empty catch keep a message-box failure from
                // skipping the Pop below.
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Current player does not have permission to play online or does not have a current Xbox Live Gold membership. Please check your parental controls and membership details.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                parent.Pop();
            }
            else if (Gamer.SignedInGamers.Count > 0)
            {
                if (!searching)
                {
                    // A failed find leaves sessions null and searching true, so after the state
                    // pops no second search starts from here.
                    if (sessions == null)
                    {
                        RetrieveGames();
                        searching = true;
                    }
                }
                else if (sessions != null)
                {
                    PopulateMenu();
                    searching = false;
                }
            }
            else
            {
                if (sessions != null)
                {
                    sessions.Dispose();
                }

                parent.Pop();
            }

            // Runs on every path, including after a Pop.
            base.Update(gameTime);
        }

        /// <summary>
        /// Relabels each visible slot with its session's parlor type followed by its parlor name,
        /// taken from properties 6 and 7. It then loads the detail indices from the selected
        /// session. It requires sessions to be non-null and currentMenu to be inside both the
        /// collection and the window. Every property is read with .Value, so a session missing any
        /// of these entries throws here.
        /// </summary>
        public void ResetMenu()
        {
            for (int x = minMenu; x <= maxMenu; x++)
            {
                menuOption[x - minMenu].Texture = text.CreateText(defaultFont, 512, 128,
                    Constants.MENU_OPTION_SIZE, (Parlor.GetParlorType((ParlorType)sessions[x].SessionProperties[6].Value) + 
                    Parlor.GetParlorName((ParlorName)sessions[x].SessionProperties[7].Value)), true, Constants.MENU_FONT_COLOR);
            }

            // Property mapping used here: 0 is card, 1 is atmosphere, 2 is caller, 3 is speed and
            // 4 is pattern.
            currentCard = sessions[currentMenu].SessionProperties[0].Value;
            // Speed is reversed against the array. With 5 entries, a property value of 1 gives 5 -
            // 1 - 1 = 3, so speed[3] is shown.
            currentSpeed = speed.Length - sessions[currentMenu].SessionProperties[3].Value - 1;
            currentAtmosphere = sessions[currentMenu].SessionProperties[1].Value;
            currentPattern = sessions[currentMenu].SessionProperties[4].Value;
            currentCaller = sessions[currentMenu].SessionProperties[2].Value;

            // Uses the singular "Player" only for exactly one gamer; every other count gets "
            // Players".
            if (sessions[currentMenu].CurrentGamerCount == 1)
            {
                count.Texture = text.CreateText(defaultFont, 512, 128,
                    Constants.MENU_OPTION_SIZE, "1 Player", true, Constants.MENU_FONT_COLOR);
            }
            else
            {
                count.Texture = text.CreateText(defaultFont, 512, 128,
                    Constants.MENU_OPTION_SIZE, sessions[currentMenu].CurrentGamerCount + " Players", true, Constants.MENU_FONT_COLOR);
            }
        }

        public override void Button_A_Pressed()
        {
            // Ignores A until a find has finished with at least one session; otherwise the base
            // handling runs.
            if (sessions == null || sessions.Count == 0)
            {
                return;
            }

            base.Button_A_Pressed();
        }

        /// <summary>
        /// Releases the found session list before the base class leaves this menu.
        /// </summary>
        public override void PopMenu()
        {
            if (sessions != null)
            {
                sessions.Dispose();
            }

            base.PopMenu();	
        }

        /// <summary>
        /// Moves the selection down one and scrolls the window by one when the selection passes its
        /// bottom. With 8 sessions and window 0..5, going from 5 to 6 shifts the window to 1..6.
        /// Going past 7 wraps to 0 and resets the window to 0..5.
        /// </summary>
        public override void Button_Down_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                currentMenu++;
                if (currentMenu >= sessions.Count)
                {
                    currentMenu = 0;

                    minMenu = currentMenu;
                    maxMenu = sessions.Count - 1;
                    // Caps the window at six slots, so indices run from 0 to 5.
                    if (maxMenu >= 6)
                    {
                        maxMenu = 5;
                    }
                }
                if (currentMenu > maxMenu)
                {
                    minMenu++;
                    maxMenu++;
                }

                ResetMenu();
            }
        }
        /// <summary>
        /// Mirrors Button_Down_Pressed. With 8 sessions, moving up from 0 wraps to 7 and sets the
        /// window to 2..7. With 3 sessions the window becomes 0..2.
        /// </summary>
        public override void Button_Up_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                currentMenu--;
                if (currentMenu < 0)
                {
                    currentMenu = sessions.Count - 1; 

                    maxMenu = currentMenu;
                    minMenu = currentMenu - 5;
                    if (minMenu < 0)
                    {
                        minMenu = 0;
                    }
                }
                if (currentMenu < minMenu)
                {
                    minMenu--;
                    maxMenu--;
                }

                ResetMenu();
            }
        }

        /// <summary>
        /// The first press jumps to the top of the window. Pressing again while already there pages
        /// back six, clamped at 0. For example, with 14 sessions and the window at 8..13 with the
        /// selection on 8, the selection becomes 2 and the window 2..7.
        /// </summary>
        public override void Button_Left_Trigger_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                if (currentMenu != minMenu)
                {
                    currentMenu = minMenu;
                }
                else
                {
                    currentMenu -= 6;
                    if (currentMenu < 0)
                    {
                        currentMenu = 0;
                    }

                    minMenu = currentMenu;
                    maxMenu = currentMenu + 5;
                    if (maxMenu >= sessions.Count)
                    {
                        maxMenu = sessions.Count - 1;
                    }
                }

                ResetMenu();
            }
        }

        /// <summary>
        /// The first press jumps to the bottom of the window. Pressing again while already there
        /// pages forward six, clamped at the last session, and the window ends on the selection.
        /// With 14 sessions and window 0..5, pressing from 5 gives 11 and window 6..11; the next
        /// press clamps 17 to 13 and gives window 8..13.
        /// </summary>
        public override void Button_Right_Trigger_Pressed()
        {
            if (sessions != null && sessions.Count > 0)
            {
                if (currentMenu != maxMenu)
                {
                    currentMenu = maxMenu; 
                }
                else
                {
                    currentMenu += 6;
                    if (currentMenu >= sessions.Count)
                    {
                        currentMenu = sessions.Count - 1;
                    }

                    maxMenu = currentMenu;
                    minMenu = currentMenu - 5;
                    if (minMenu < 0)
                    {
                        minMenu = 0;
                    }
                }

                ResetMenu();
            }
        }

        /// <summary>
        /// Both overrides are empty, so left and right presses do nothing on this screen.
        /// </summary>
        public override void Button_Left_Pressed()
        {
        }

        public override void Button_Right_Pressed()
        {
        }

        /// <summary>
        /// Starts the asynchronous search, with FinishRetrieve receiving the result. If starting it
        /// throws, a message is shown, sessions is disposed and the state pops. The specific
        /// catches must come before the general Exception one.
        /// </summary>
        private void RetrieveGames()
        {
            try
            {
                if (sessionType == NetworkSessionType.PlayerMatch)
                {
                    // Online searches pass the current profile's gamer as the single local gamer.
                    List<SignedInGamer> signInGamers = new List<SignedInGamer>(1);
                    signInGamers.Add(profile.CurrentPlayer());

                    // Null search properties mean found sessions are not filtered by property
                    // values.
                    NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, signInGamers, null, new AsyncCallback(FinishRetrieve), null);
                }
                else
                {
                    // System-link searches ask for one local gamer slot instead of a gamer list.
                    NetworkSession.BeginFind(NetworkSessionType.SystemLink, 1, null, new AsyncCallback(FinishRetrieve), null);
                }
            }
            catch (InvalidOperationException e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Invalid operation: " + e.Message, new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (sessions != null)
                {
                    sessions.Dispose();
                }

                parent.Pop();
            }
            catch (GamerPrivilegeException e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        // The ?? guards against a null exception message.
                        Guide.BeginShowMessageBox("Error", e.Message ?? "", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (sessions != null)
                {
                    sessions.Dispose();
                }

                parent.Pop();
            }
            catch (Exception e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Could not find games: " + e.Message, new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (sessions != null)
                {
                    sessions.Dispose();
                }

                parent.Pop();
            }
        }
        /// <summary>
        /// Completion callback for NetworkSession.BeginFind. It disposes any earlier collection
        /// before storing the new one, and storing it is the signal Update waits for. If EndFind
        /// throws, a message is shown and the state pops.
        /// </summary>
        public void FinishRetrieve(IAsyncResult result)
        {
            if (sessions != null)
            {
                sessions.Dispose();
            }

            try
            {
                sessions = NetworkSession.EndFind(result);
            }
            catch (Exception e)
            {
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Error", "Could not find games: " + e.Message, new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (sessions != null)
                {
                    sessions.Dispose();
                }

                parent.Pop();
            }
        }

        /// <summary>
        /// Opens the first window of at most six entries: 9 sessions give 0..5, and 2 give 0..1.
        /// currentMenu is still 0 from the constructor, so ResetMenu shows the first session's
        /// details. Clearing the sidebar texture removes the "Searching..." text.
        /// </summary>
        public void PopulateMenu()
        {
            if (sessions.Count > 0)
            {
                int displayCount = sessions.Count;
                if (displayCount > 6)
                {
                    displayCount = 6;
                }

                minMenu = 0;
                maxMenu = displayCount - 1;

                ResetMenu();

                menuSidebar.Texture = null;
            }
            else
            {
                menuSidebar.Texture = text.CreateText(defaultFont, 768, 768,
                    Constants.MENU_OPTION_SIZE, "No games", true, Constants.MENU_FONT_COLOR);
            }
        }

        /// <summary>
        /// Joins only when the selected session has at least one open public gamer slot. On success
        /// this state is replaced by FindCardState for that session, and sessions is not disposed
        /// on that path. Otherwise an error is shown, sessions is disposed and the state pops.
        /// </summary>
        protected override void StateChange()
        {
            if (sessions != null)
            {
                if (sessions.Count > 0)
                {
                    if (sessions[currentMenu].OpenPublicGamerSlots >= 1)
                    {
                        // Pop runs before Push, so the new state replaces this one instead of
                        // stacking above it.
                        parent.Pop();
                        parent.Push(new FindCardState(parent, sessions[currentMenu]));
                    }
                    else
                    {
                        if (!Guide.IsVisible)
                        {
                            try
                            {
                                Guide.BeginShowMessageBox("Error", "Could not join session: it may be full or closed.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        if (sessions != null)
                        {
                            sessions.Dispose();
                        }

                        parent.Pop();
                    }
                }
            }
        }
    }
}
