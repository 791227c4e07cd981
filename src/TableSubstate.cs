using System;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
#if LIVE || SERVER
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
#endif

namespace BingoParty
{
    public class TableSubstate : BaseMenuState
    {
        // The options for this state
        MenuOption[] names;
        MenuOption tableSelected;
        MenuOption tableUnselected;
        TextureModel[] pictures;
        MenuOption requestText;

        GameState parentState;
        Stopwatch requestTimer;
        List<Byte>[] tableID;
        List<Gamer> gamers;
        public bool isActive;

        // Create our TableSubstate object for the current StateManager instance
        public TableSubstate(StateManager newParent, GameState newParentState, List<Byte>[] newID)
            : base(newParent)
        {
            showSidebar = true;
            showShadows = false;
            isActive = false;

            tableID = newID;
            parentState = newParentState;
            requestTimer = new Stopwatch();

            gamers = new List<Gamer>();

#if SERVER || LIVE
            // Set rich presence
            this.SetPresence(GamerPresenceMode.AtMenu);
#endif

            // Set the title
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                       text.CreateTextOutline(BaseState.defaultTitleFont, 512, 128, 2.5f,
                                                              Constants.MENU_TITLE_SIZE, "Choose Table", true,
                                                              Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                       Constants.MENU_TITLE_POSITION, asset);
        }

        protected override void CreateMenu()
        {
            requestText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                         text.CreateTextOutline(BaseState.defaultTitleFont, 512, 128, 2.5f,
                                                                Constants.MENU_TITLE_SIZE, "Requesting...", true,
                                                                Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                         Constants.REQUESTING_POSITION, asset);

            // Set the sidebar
            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR),
                                         Constants.OPTION_SIDEBAR_TEXT_POSITION, asset);

            // Set the options
            menuOption = new MenuOption[6];
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, 
                                                           "Table 1", true, Constants.MENU_FONT_COLOR), 
                                           Constants.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Table 2", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Table 3", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Table 4", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Table 5", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[4], asset);
            menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Table 6", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[5], asset);

            names = new MenuOption[8];
            pictures = new TextureModel[8];
            for (int i = 0; i < 8; ++i)
            {
                names[i] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.TABLE_GAMERTAG_POSITION[i], asset);
                pictures[i] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_GAMERPIC), null);
            }
            tableSelected = new MenuOption(asset.LoadModel(AssetManager.MODEL_TABLE_MENU),
                                           asset.LoadTexture(AssetManager.TEXTURE_TABLE_SELECTED), Vector3.Zero, asset);
            tableUnselected = new MenuOption(asset.LoadModel(AssetManager.MODEL_TABLE_MENU),
                                           asset.LoadTexture(AssetManager.TEXTURE_TABLE_UNSELECTED), Vector3.Zero, asset);
        }

        public override void Draw()
        {
 	        base.Draw();

            graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Draw the names
            for (int i = 0; i < gamers.Count; ++i)
            {
                names[i].Draw(viewMatrix, projMatrix, false, false);
                pictures[i].Draw(ref viewMatrix, Constants.TABLE_GAMERPIC_POSITION[i], 1);
            }

            if (requestTimer.IsRunning)
            {
                BaseMenuState.titleBackground.Draw(viewMatrix, projMatrix, Constants.REQUESTING_POSITION, 1f);
                requestText.Draw(viewMatrix, projMatrix, false, false);
            }

            graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        public override void Update(GameTime gameTime)
        {
            if (requestTimer.ElapsedMilliseconds >= 5000)
                TableFail();

            base.Update(gameTime);
        }
        
        protected override void StateChange()
        {
            // Don't need a state change here
        }

        public override void EnterState()
        {
 	        base.EnterState();

            isActive = true;
            ResetNames();

            if (parentState.currentTable != -1)
                showCancel = true;
            else
                showCancel = false;
        }

        public override void Button_Left_Trigger_Pressed()
        {
            base.Button_Left_Trigger_Pressed();
            ResetNames();
        }

        public override void Button_Right_Trigger_Pressed()
        {
            base.Button_Right_Trigger_Pressed();
            ResetNames();
        }

        public override void Button_Down_Pressed()
        {
            base.Button_Down_Pressed();
            ResetNames();
        }

        public override void Button_Up_Pressed()
        {
            base.Button_Up_Pressed();
            ResetNames();
        }

        public void ResetNames()
        {
            // Clear names
            gamers.Clear();
            for (int i = 0; i < 8; ++i)
            {
                names[i].Texture = null;
                pictures[i].texture = null;
            }

            NetworkGamer gamer;

            for (int i = 0; i < tableID[currentMenu].Count; ++i)
            {
                if (parentState.gamers.TryGetValue(tableID[currentMenu][i], out gamer))
                {
                    // Slots are filled in the order the gamers are found, as Draw shows them.
                    int index = gamers.Count;
                    gamers.Add(gamer);
                    try
                    {
                        gamer.BeginGetProfile(result =>
                        {
                            GamerProfile gamerProfile = ((Gamer)result.AsyncState).EndGetProfile(result);
                            pictures[index].texture = gamerProfile.GamerPicture;
                        }, gamer);
                    }
                    catch (InvalidOperationException) { }

                    names[index].Texture = text.CreateText(defaultFont, 512, 128, 
                                                       Constants.MENU_OPTION_SIZE, gamer.Gamertag, true, 
                                                       Constants.MENU_FONT_COLOR);
                }
            }
        }

        public override void HandleInput(GameTime gameTime)
        {
            if (requestTimer.IsRunning) return;

            base.HandleInput(gameTime);
        }

        public void TableSuccess()
        {
            requestTimer.Reset();
            Button_B_Pressed();
        }

        public void TableFail()
        {
            requestTimer.Reset();

#if LIVE
            if (!(Guide.IsVisible))
            {
                try
                {
                    Guide.BeginShowMessageBox("Error", "Could not join table, it may be full or the host may not be responding.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                }
                catch (Exception)
                {
                }
            }
#endif
        }

        public override void Button_A_Pressed()
        {
            audio.PlaySound("select");
            requestTimer.Reset();
            requestTimer.Start();
            parentState.SetTable(currentMenu);
        }

        public override void Button_B_Pressed()
        {
            if (parentState.currentTable != -1)
            {
                audio.PlaySound("cancel");
                LeaveState();
                popMenu = true;
                pushMenu = false;
            }
        }

        public override void PopMenu()
        {
            isActive = false;

            if (parentState.showZoom && !parentState.zoomTimer.IsRunning)
            {
                parentState.zoomTimer.Start();
                parentState.showZoom = false;
            }

            if (parentState.pauseMenu.isActive)
            {
                parentState.pauseMenu.EnterState();
            }
            else
            {
                parentState.EnterState();
            }
        }
    }
}
