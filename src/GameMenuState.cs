/*
 * Lets the player pick one of four bingo game variants for a given network session type, then
 * opens a game-creation state for it. The constructor checks whether an online player match is
 * permitted for the current player. If not, the first Update shows an error box and pops this
 * state instead of running the menu. Otherwise the base menu runs, and StateChange turns the
 * chosen index into a CreateGameState with the matching CardType, or into a purchase screen for
 * the two variants held back in trial mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
   public class GameMenuState : BaseMenuState
   {
      #region Fields

      /// <summary>
      /// Session type chosen earlier and passed on unchanged to CreateGameState.
      /// </summary>
      private NetworkSessionType sessionType;
      /// <summary>
      /// Set when a PlayerMatch session is requested but the current player may not start online
      /// sessions. Update reads it on the first frame.
      /// </summary>
      private bool notAllowed;

      #endregion // Fields

      #region Initialization

      public GameMenuState(StateManager newParent, NetworkSessionType newSession)
         : base(newParent)
      {
         sessionType = newSession;

         // Check Privileges
         if (sessionType == NetworkSessionType.PlayerMatch &&
             !currentPlayer.Privileges.AllowOnlineSessions)
         {
            // Only PlayerMatch needs the online privilege; every other session type leaves this
            // flag false.
            notAllowed = true;
         }
         else
         {
            notAllowed = false;
         }

         // Set presence
         SetPresence(GamerPresenceMode.AtMenu);
      }

      #endregion // Initialization

      #region Graphics Initialization

      /// <summary>
      /// Builds the title, a four-entry sidebar and four options. Sidebar entry n describes option
      /// n, so index 2 pairs "Fire" with GAME_80. Both arrays must keep the same order as the cases
      /// in StateChange.
      /// </summary>
      protected override void CreateMenu()
      {
         // Title Graphics
         menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                    text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,
                                                Constants.MENU_TITLE_SIZE, "Game Type", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                                Constants.MENU_TITLE_POSITION, asset);

         // Sidebar Graphics
         menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), new Texture2D[4] {
                                            text.CreateText(defaultFont, 768, 768,
                                                    Constants.MENU_SIDEBAR_FONT_SIZE, Text.GAME_30, true, Constants.MENU_FONT_COLOR),
                                            text.CreateText(defaultFont, 768, 768,
                                                    Constants.MENU_SIDEBAR_FONT_SIZE, Text.GAME_75, true, Constants.MENU_FONT_COLOR),
                                            text.CreateText(defaultFont, 768, 768,
                                                    Constants.MENU_SIDEBAR_FONT_SIZE, Text.GAME_80, true, Constants.MENU_FONT_COLOR),
                                            text.CreateText(defaultFont, 768, 768,
                                                    Constants.MENU_SIDEBAR_FONT_SIZE, Text.GAME_90, true, Constants.MENU_FONT_COLOR),
                                         }, Constants.MENU_SIDEBAR_POSITION, asset);

         // Model and Option Graphics
         menuOption = new MenuOption[4];
         // Option indices 0 to 3 map to CardType BALLS_30, BALLS_75, BALLS_80 and BALLS_90 in
         // StateChange.
         menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                        text.CreateText(defaultFont, 512, 128,
                                                Constants.MENU_OPTION_SIZE, "\"Rat\"", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[0], asset);
         menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                        text.CreateText(defaultFont, 512, 128,
                                                Constants.MENU_OPTION_SIZE, "\"Bingo\"", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[1], asset);
         menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                        text.CreateText(defaultFont, 512, 128,
                                                Constants.MENU_OPTION_SIZE, "\"Fire\"", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[2], asset);
         menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                        text.CreateText(defaultFont, 512, 128,
                                                Constants.MENU_OPTION_SIZE, "\"House\"", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[3], asset);

      }

      #endregion // Graphics Initialization

      #region Update

      /// <summary>
      /// When the privilege check failed, the menu never updates. Instead, this frame shows the
      /// error and removes the state.
      /// </summary>
      public override void Update(GameTime gameTime)
      {
         if (notAllowed)
         {
            // Cleared first so the error path runs on this one frame only.
            notAllowed = false;

            // The error box is opened only while no other Guide screen is up. If one is showing,
            // the box is skipped, but the state is still popped below.
            if (!Guide.IsVisible)
            {
               // Any exception from opening the box is discarded, so the pop below still happens.
               try
               {
                  Guide.BeginShowMessageBox("Error",
                                            "Current player does not have permission to play online or does not have a current Xbox Live Gold membership. Please check your parental controls and membership details.",
                                            new string[1] { "Ok" },
                                            0,
                                            MessageBoxIcon.Error,
                                            null, null);
               }
               catch (Exception)
               {
               }
            }

            // Returns to the previous state; Pop also calls EnterState on that state.
            parent.Pop();
         }
         else
         {
            base.Update(gameTime);
         }
      }

      #endregion // Update

      #region Misc Methods

      /// <summary>
      /// Chooses the next state from currentMenu. Nothing happens while a Guide screen is visible.
      /// Any index outside 0 to 3 falls through the switch with no effect.
      /// </summary>
      protected override void StateChange()
      {
         if (!Guide.IsVisible)
         {
            switch (currentMenu)
            {
               // "Rat"
               case 0:
                  // In trial mode the 30-ball variant leads to the purchase screen for the current
                  // player instead of a game. Cases 1 and 2 have no such check.
                  if (Guide.IsTrialMode)
                  {
                     parent.Push(new PurchaseMenuState(parent, currentPlayer.PlayerIndex));
                  }
                  else
                  {
                     parent.Push(new CreateGameState(parent, sessionType, CardType.BALLS_30));
                  }
                  break;

               // "Bingo"
               case 1: parent.Push(new CreateGameState(parent, sessionType, CardType.BALLS_75)); break;

               // "Fire"
               case 2: parent.Push(new CreateGameState(parent, sessionType, CardType.BALLS_80)); break;

               // "House"
               case 3:
                  // Same trial-mode rule as case 0, applied to the 90-ball variant.
                  if (Guide.IsTrialMode)
                  {
                     parent.Push(new PurchaseMenuState(parent, currentPlayer.PlayerIndex));
                  }
                  else
                  {
                     parent.Push(new CreateGameState(parent, sessionType, CardType.BALLS_90));
                  }
                  break;
            }
         }
      }

      #endregion // Misc Methods
   }
}
