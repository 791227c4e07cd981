/*
 * Provides the shared behaviour of menu screens. Subclasses fill menuOption, menuTitle and
 * menuSidebar in CreateMenu, and this class draws them with a pulsing highlight on the current
 * entry and moves the selection from the gamepad handlers. EnterState starts a rotate-in and
 * LeaveState starts a rotate-out. While menuTimer runs, Update ignores input; once the timer
 * reaches Constants.MENU_TRANSITION_TIMER it stops, then either pops the state (after B) or calls
 * the subclass's StateChange (after A). The highlight, sidebar, logo and cancel panels are static
 * and shared by every menu instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BingoParty {
    public abstract class BaseMenuState : BaseState {
        protected MenuOption menuTitle;
        /// <summary>
        /// Entries in screen order, and null slots are skipped when drawing. When showShadows is
        /// set, the slots past the array, up to six, get faint placeholder panels.
        /// </summary>
        protected MenuOption[] menuOption;
        protected MenuOption menuSidebar;
        protected MenuOption cancelText;
        protected Stopwatch menuTimer;
        /// <summary>
        /// Index into menuOption of the highlighted entry, or -1 when the screen has no selectable
        /// entry; every handler that indexes the array checks for -1 first.
        /// </summary>
        protected int currentMenu;
        protected bool showSidebar;
        protected bool showLogo;
        protected bool showShadows;
        protected bool showCancel;
        protected bool rotateOut;
        /// <summary>
        /// Set after LeaveState to choose what happens when the rotate-out finishes: popMenu pops
        /// this state, and pushMenu calls StateChange.
        /// </summary>
        protected bool popMenu;
        protected bool pushMenu;
        /// <summary>
        /// glowIn picks the direction of the highlight pulse (rising alpha when true), and
        /// glowAmount, from 0 to 1, is how far through that half of the pulse it is.
        /// </summary>
        protected bool glowIn;
        protected float glowAmount;

        /// <summary>
        /// Shared across all menu instances and loaded by the first constructor that finds one of
        /// the first five null; cancelButton and cancelTextDefault are created in the same block
        /// but are not part of that check.
        /// </summary>
        protected static MenuOption selected;
        protected static MenuOption unselected;
        protected static MenuOption sidebar;
        protected static MenuOption logo;
        protected static MenuOption titleBackground;
        protected static MenuOption cancelButton;
        protected static MenuOption cancelTextDefault;

        public BaseMenuState(StateManager newParent)
            : base(newParent) {
            // Places the camera 60 units out on Z with a quarter-turn pitch, in orbit mode.
            camera = new Camera(new Vector3(0f, 0f, 60f), Quaternion.CreateFromYawPitchRoll(0.0f, (float)Math.PI / 2.0f, 0.0f), true);

            // CreateMenu is virtual and runs here, before the subclass constructor body, so
            // overrides can use BaseState's services but not fields the subclass constructor sets.
            // The defaults below are assigned after it, so subclasses change them in their own
            // constructor.
            CreateMenu();

            currentMenu = 0;
            showCancel = true;
            showSidebar = true;
            showLogo = false;
            showShadows = true;
            rotateOut = false;
            popMenu = false;
            pushMenu = false;

            // Created stopped; until EnterState or LeaveState starts it, Update sees it idle and
            // passes input through.
            menuTimer = new Stopwatch();

            if ((selected == null) || (unselected == null) || (sidebar == null) || (logo == null) || (titleBackground == null)) {
                selected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_SELECTED), Vector3.Zero, asset);
                unselected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Vector3.Zero, asset);
                sidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), asset.LoadTexture(AssetManager.TEXTURE_MENU_SIDEBAR), Constants.MENU_SIDEBAR_POSITION, asset);
                logo = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_LOGO), Constants.MENU_SIDEBAR_POSITION, asset);
                titleBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.MENU_TITLE_POSITION, asset);
                cancelButton = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_BUTTON_B), Constants.BUTTON_B_POSITION, asset);
                cancelTextDefault = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, 512, 128, 2.5f, Constants.MENU_OPTION_SIZE, " Go Back", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Constants.BUTTON_B_POSITION, asset);
            }
        }

        /// <summary>
        /// Starts the rotate-in, which swings the entries from edge-on to flat over
        /// MENU_TRANSITION_TIMER milliseconds. Clearing both flags means the finished timer only
        /// stops.
        /// </summary>
        public override void EnterState() {
            glowAmount = 0.0f;
            glowIn = true;
            rotateOut = false;
            pushMenu = false;
            popMenu = false;

            menuTimer.Reset();
            menuTimer.Start();
        }

        /// <summary>
        /// Starts the rotate-out and clears both flags, so Button_A_Pressed and Button_B_Pressed
        /// must set popMenu or pushMenu after calling this, or the reset undoes them.
        /// </summary>
        public override void LeaveState() {
            glowAmount = 0.0f;
            glowIn = true;
            rotateOut = true;
            pushMenu = false;
            popMenu = false;

            menuTimer.Reset();
            menuTimer.Start();
        }

        /// <summary>
        /// StatMenuState overrides this to return false.
        /// </summary>
        protected virtual bool ShowCursor() {
            return true;
        }

        /// <summary>
        /// Default is an empty menu with no title or sidebar. Because showSidebar defaults to true
        /// and Draw calls menuSidebar.Draw without a null check, a subclass keeping this default
        /// must also turn showSidebar off.
        /// </summary>
        protected virtual void CreateMenu() {
            menuTitle = null;
            menuSidebar = null;
            menuOption = new MenuOption[0];

        }

        /// <summary>
        /// Draws in layers with alpha blending on: sidebar or logo, then title, then the cancel
        /// prompt, then the entries. Blending is turned off at the end, so subclasses that draw
        /// after base.Draw must enable it again.
        /// </summary>
        public override void Draw() {
            // Create the camera's matrices

            if (camera.isOrbit) {
                // In orbit mode the view is the camera rotation followed by a shift by the negated
                // position; otherwise it looks along the heading from the position.
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) *
                                Matrix.CreateTranslation(-camera.getPosition());
            } else {
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(),
                                             camera.getPosition() +
                                             camera.getHeading(),
                                             camera.getUp());
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Sidebar and logo are exclusive: the logo shows only when the sidebar is hidden.
            if (showSidebar) {
                sidebar.Draw(viewMatrix, projMatrix, false, false);
                menuSidebar.Draw(viewMatrix, projMatrix, false, false);
            } else if (showLogo) {
                logo.Draw(viewMatrix, projMatrix, false, false);
            }

            if (menuTitle != null) {
                titleBackground.Draw(viewMatrix, projMatrix, false, false);
                menuTitle.Draw(viewMatrix, projMatrix, false, false);
            }

            if (showCancel) {
                cancelButton.Draw(viewMatrix, projMatrix, false, 1.0f);
                // A subclass sets cancelText for its own label, and null falls back to the shared
                // " Go Back" text.
                if (cancelText == null) {
                    cancelTextDefault.Draw(viewMatrix, projMatrix, false, 1.0f);
                } else {
                    cancelText.Draw(viewMatrix, projMatrix, false, 1.0f);
                }
            }

            // The timer runs only during a transition, so the rotating draw covers both rotate-in
            // and rotate-out.
            if (menuTimer.IsRunning) {
                DrawRotatingMenu();
            } else {
                DrawMenu();
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        /// <summary>
        /// The highlighted entry gets the selected panel with a pulsing alpha: it follows
        /// glowAmount upward while glowIn is set and 1 - glowAmount downward otherwise. Other
        /// entries get the unselected panel at full alpha.
        /// </summary>
        protected virtual void DrawMenu() {
            // Draw the currently selected menu option
            for (int i = 0; i < menuOption.Length; i++) {
                if (menuOption[i] != null) {
                    if (i == currentMenu) {
                        if (glowIn) {
                            selected.Draw(viewMatrix, projMatrix, menuOption[i].position, false, glowAmount);
                        } else {
                            selected.Draw(viewMatrix, projMatrix, menuOption[i].position, false, 1.0f - glowAmount);
                        }

                        menuOption[i].Draw(viewMatrix, projMatrix, false, true);
                    } else {
                        unselected.Draw(viewMatrix, projMatrix, menuOption[i].position, 1.0f);
                        menuOption[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }

            // Fills unused slots up to six with half-alpha panels at Constants.MENU_POSITION: with
            // four entries slots 4 and 5 are drawn, and with six or more none are.
            if (showShadows) {
                for (int i = menuOption.Length; i < 6; i++) {
                    unselected.Draw(viewMatrix, projMatrix, Constants.MENU_POSITION[i], 0.5f);
                }
            }
        }

        /// <summary>
        /// Same layout as DrawMenu, but every panel takes a rotation about X and the highlight does
        /// not pulse.
        /// </summary>
        protected virtual void DrawRotatingMenu() {
            Matrix rotateTransform;

            // Rotate-in goes from 90 degrees at time zero down to 0 when elapsed reaches
            // MENU_TRANSITION_TIMER, ending flat. Rotate-out goes from 0 to -120 degrees over the
            // same time.
            if (!rotateOut) {
                rotateTransform = Matrix.CreateRotationX((float)Math.PI / 2.0f - MathHelper.ToRadians((menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER) * 90.0f));
            } else {
                rotateTransform = Matrix.CreateRotationX(-MathHelper.ToRadians((menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER) * 120.0f));
            }

            // Draw the currently selected menu option
            for (int i = 0; i < menuOption.Length; i++) {
                if (menuOption[i] != null) {
                    if (i == currentMenu) {
                        selected.Draw(rotateTransform, viewMatrix, projMatrix, menuOption[i].position, 1.0f);
                        menuOption[i].Draw(rotateTransform, viewMatrix, projMatrix, false, true);
                    } else {
                        unselected.Draw(rotateTransform, viewMatrix, projMatrix, menuOption[i].position, 1.0f);
                        menuOption[i].Draw(rotateTransform, viewMatrix, projMatrix, false, false);
                    }
                }
            }

            if (showShadows) {
                for (int i = menuOption.Length; i < 6; i++) {
                    unselected.Draw(rotateTransform, viewMatrix, projMatrix, Constants.MENU_POSITION[i], 0.5f);
                }
            }

        }

        protected abstract void StateChange();

        public override void Update(GameTime gameTime) {
            // Increase glow amount
            glowAmount = glowAmount + 0.015f;

            // At 0.015 per update, glowAmount passes 1.0 after 67 updates (67 × 0.015 = 1.005),
            // then wraps to 0 and flips direction, so a full fade in and out takes 134 updates.
            if (glowAmount > 1.0f) {
                glowAmount = 0.0f;
                glowIn = !glowIn;
            }

            // Check rotational menu timer
            if (menuTimer.ElapsedMilliseconds >= Constants.MENU_TRANSITION_TIMER) {
                // Stopping the timer re-enables input below; the action chosen by the last A or B
                // press then runs.
                menuTimer.Stop();

                if (popMenu) {
                    PopMenu();
                } else if (pushMenu) {
                    StateChange();
                }
            }

            // Input is read only between transitions, so presses during a rotation are dropped
            // rather than queued.
            if (!menuTimer.IsRunning) {
                HandleInput(gameTime);
            }
        }

        /// <summary>
        /// Left trigger jumps to the first entry and right trigger to the last; both keep the
        /// sidebar in step and do nothing when currentMenu is -1.
        /// </summary>
        public override void Button_Left_Trigger_Pressed() {
            if (currentMenu != -1) {
                audio.PlaySound("menuSlide");
                currentMenu = 0;

                if (menuSidebar != null) {
                    menuSidebar.First();
                }
            }
        }

        public override void Button_Right_Trigger_Pressed() {
            if (currentMenu != -1) {
                audio.PlaySound("menuSlide");
                currentMenu = menuOption.Length - 1;

                if (menuSidebar != null) {
                    menuSidebar.Last();
                }
            }
        }

        /// <summary>
        /// Starts the rotate-out even with no selectable entry; only the sound depends on
        /// currentMenu. pushMenu makes Update call StateChange when the rotation ends.
        /// </summary>
        public override void Button_A_Pressed() {
            if (currentMenu != -1) {
                audio.PlaySound("select");            
            }

            LeaveState();
            popMenu = false;
            pushMenu = true;
        }

        public override void Button_Down_Pressed() {
            if (currentMenu != -1) {
                audio.PlaySound("menuSlide");
                // Moves down with wrap-around: with three entries, index 2 goes to 0.
                currentMenu = currentMenu + 1;
            
                if (currentMenu >= menuOption.Length) {
                    currentMenu = 0;
                }
            }

            // The sidebar advances even when currentMenu is -1, since this check sits outside the
            // one above.
            if (menuSidebar != null) {
                menuSidebar.Next();
            }
        }

        public override void Button_Up_Pressed() {
            if (currentMenu != -1) {
                audio.PlaySound("menuSlide");
                // Moves up with wrap-around: index 0 goes to the last entry.
                currentMenu = currentMenu - 1;

                if (currentMenu < 0) {
                    currentMenu = menuOption.Length - 1;
                }
            }

            if (menuSidebar != null) {
                menuSidebar.Prev();
            }
        }

        /// <summary>
        /// Left and right change the value of the highlighted entry through Prev and Next. The
        /// slide sound plays only if the entry reports canSlide, but Prev or Next is called either
        /// way.
        /// </summary>
        public override void Button_Left_Pressed() {
            if (currentMenu != -1) {
                if (menuOption[currentMenu].canSlide) {
                    audio.PlaySound("optionSlide");
                }

                menuOption[currentMenu].Prev();
            }
        }

        public override void Button_Right_Pressed() {
            if (currentMenu != -1) {
                if (menuOption[currentMenu].canSlide) {
                    audio.PlaySound("optionSlide");
                }
                
                menuOption[currentMenu].Next();
            }
        }

        /// <summary>
        /// Cancel always starts the rotate-out and marks popMenu, so Update pops this state once
        /// the rotation ends.
        /// </summary>
        public override void Button_B_Pressed() {
            audio.PlaySound("cancel");
            LeaveState();
            popMenu = true;
            pushMenu = false;
        }

        /// <summary>
        /// Sets every signed-in gamer's presence back to AtMenu before asking the parent
        /// StateManager to pop.
        /// </summary>
        public virtual void PopMenu() {
            SetPresence(GamerPresenceMode.AtMenu);
            parent.Pop();
        }
    }
}
