#region File Description
//-----------------------------------------------------------------------------
// PauseSubstate.cs
//
// Handles the options available in a pause
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
#endregion

namespace BingoParty
{
    ///<summary>
    ///The game must be paused on separate menu controls
    ///</summary>
    public class PauseSubstate : BaseMenuState
    {
        GameState parentState;//GameState that contains pause
        public bool isActive;

        public PauseSubstate(StateManager newParent, GameState newParentState, string newName)
            : base(newParent)
        {
            showSidebar = true;
            showShadows = false;
            parentState = newParentState;
            isActive = false;
            //Update status
            SetPresence(GamerPresenceMode.AtMenu);
            menuTitle = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(
                    defaultTitleFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    2.5f,//Size difference between text and surrounding texture.
                    Constants.MENU_TITLE_SIZE,//Font size.
                    newName,//String of text.
                    true,//Allow text to get cut off.
                    Constants.TITLE_FONT_COLOR,//Text color.
                    Color.Black,//Outline color.
                    Vector2.Zero),//Relative center of text in image.
                Constants.MENU_TITLE_POSITION,
                asset);
        }

        protected override void CreateMenu()
        {
            //Menu sidebar options
            menuSidebar = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_SIDEBAR),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_RESUME,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_TABLE,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_OPTIONS,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_STATS,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_CONTROLS,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.PAUSE_QUIT,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_SIDEBAR_POSITION,
                asset);
            //Menu options to handle
            menuOption = new MenuOption[6];
            menuOption[0] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Resume",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[0],
                asset);
            menuOption[1] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Switch Table",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[1],
                asset);
            menuOption[2] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Options",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[2],
                asset);
            menuOption[3] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Stats",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[3],
                asset);
            menuOption[4] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Controls",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[4],
                asset);
            menuOption[5] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateText(
                    defaultFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    Constants.MENU_OPTION_SIZE,//Font size.
                    "Leave",//String of text.
                    true,//Allow text to get cut off.
                    Constants.MENU_FONT_COLOR),//Text color.
                Constants.MENU_POSITION[5],
                asset);
        }

        protected override void StateChange()
        {
            switch (currentMenu)
            {
                case 0://Resume
                    PopMenu();
                    break;
                case 1://Switch Table
                    parentState.tableMenu.EnterState();
                    break;
                case 2://Options
                    parentState.optionMenu.EnterState();
                    break;
                case 3://View Stats
                    parentState.statMenu.EnterState();
                    break;
                case 4://View Controls
                    parentState.controlMenu.EnterState();
                    break;
                case 5://Leave
                    parentState.QuitGame();
                    break;
            }
            pushMenu = false;
            popMenu = false;
        }

        public override void EnterState()
        {
            base.EnterState();
            isActive = true;
        }

        public override void PopMenu()
        {
            parentState.EnterState();
            isActive = false;
        }
    }
}
