/*
 * Builds the main menu's six entries and maps the chosen entry index to the next state pushed onto
 * the state manager, or exits the game. The sixth entry depends on trial mode: CreateMenu places
 * either the buy entry or the plain exit entry, and Update swaps in the exit entry once trial mode
 * ends. The constructor hides the sidebar, shows the logo and reports the player's presence as
 * being at a menu.
 */
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class MainMenuState : BaseMenuState
    {
        private MenuOption buyMenu, exitMenu;
        private bool trial;

        public MainMenuState(StateManager newParent) : base(newParent)
        {
            showSidebar = false;
            showLogo = true;

            SetPresence(GamerPresenceMode.AtMenu);
        }

        protected override void CreateMenu()
        {
            menuTitle = null;

            // Entry order fixes the indices StateChange switches on: Local Game 0, Net Game 1,
            // Options 2, Stats 3, How to Play 4, and the exit slot 5.
            menuOption = new MenuOption[6];

            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Local Game", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Net Game", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Options", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Stats", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "How to Play", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[4], asset);

            cancelText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, 512, 128, 2.5f, Constants.MENU_OPTION_SIZE, "     New Player", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Constants.BUTTON_B_POSITION, asset);

            // Both entries are built up front at the same position, so slot 5 can be switched
            // between them later without creating the text again.
            exitMenu = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Exit", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[5], asset);
            buyMenu = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Buy / Exit", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[5], asset);


            // trial records which entry was placed, which lets Update notice a later change in
            // trial status.
            if (Guide.IsTrialMode)
            {
                menuOption[5] = buyMenu;
                trial = true;
            }
            else
            {
                menuOption[5] = exitMenu;
                trial = false;
            }
        }

        /// <summary>
        /// currentMenu must match the entry order built in CreateMenu. Each case pushes a newly
        /// constructed state, except the non-trial exit.
        /// </summary>
        protected override void StateChange()
        {
            switch (currentMenu)
            {
                case 0:
                    parent.Push(new GameMenuState(parent, NetworkSessionType.Local));
                    break;
                case 1:
                    parent.Push(new NetworkMenuState(parent));
                    break;
                case 2:
                    parent.Push(new OptionMenuState(parent));
                    break;
                case 3:
                    parent.Push(new StatMenuState(parent));
                    break;
                case 4:
                    parent.Push(new InstructionMenuState(parent));
                    break;
                case 5:
                    
                    // Reads trial mode at the moment of selection rather than the trial field, so
                    // the action follows the current licence even if the label has not yet been
                    // swapped.
                    if (Guide.IsTrialMode)
                    {
                        parent.Push(new PurchaseMenuState(parent, currentPlayer.PlayerIndex));
                    }
                    else
                    {
                        parent.Exit();
                    }
 
                    break;
            }
        }


        public override void Update(GameTime gameTime)
        {
            // Only one direction is handled: once trial mode ends, the buy entry is replaced by
            // exit a single time, before base.Update runs for this frame. A game that started as a
            // full version keeps its exit entry.
            if (!Guide.IsTrialMode && trial)
            {
                trial = false;
                menuOption[5] = exitMenu;
            }

            base.Update(gameTime);
        }
    }
}
