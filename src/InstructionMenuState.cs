/*
 * Builds the "How to Play" menu and opens a help screen for the chosen entry. CreateMenu fills the
 * base class's menuTitle, menuSidebar and menuOption fields with textured menu models. StateChange
 * maps the selected index in currentMenu to a new help state pushed onto the parent state manager.
 * The five option labels, the five sidebar texts and the five StateChange cases share one index
 * order, so they must be changed together.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class InstructionMenuState : BaseMenuState
    {
        public InstructionMenuState(StateManager newParent)
            : base(newParent)
        {
            // Presence is set once, at construction, and nothing in this class sets it again.
            SetPresence(GamerPresenceMode.TutorialMode);
        }

        protected override void CreateMenu()
        {
            // The title uses outlined text in the title font with a black outline, unlike the
            // plain text used for the options and sidebar.
            menuTitle = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateTextOutline(
                    defaultTitleFont, 
                    512, 
                    128, 
                    2.5f, 
                    Constants.MENU_TITLE_SIZE, 
                    "How to Play", 
                    true, 
                    Constants.TITLE_FONT_COLOR, 
                    Color.Black, 
                    Vector2.Zero), 
                Constants.MENU_TITLE_POSITION, asset);

            // Five sidebar pages, one per option below and in the same order: tutorial, controls,
            // basics, rules, credits. They are rendered at 768x768, larger than the 512x128 option
            // textures.
            menuSidebar = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_SIDEBAR), 
                new Texture2D[] { 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.HELP_TUTORIAL, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.HELP_CONTROLS, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.HELP_BASICS, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.HELP_RULES, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.HELP_CREDITS, true, Constants.MENU_FONT_COLOR) 
                }, Constants.MENU_SIDEBAR_POSITION, asset);

            // Exactly five entries, placed at indices 0 to 4 of Constants.MENU_POSITION and
            // matched by cases 0 to 4 in StateChange. Adding an option needs a position, a sidebar
            // page and a case.
            menuOption = new MenuOption[5];
            menuOption[0] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Tutorial", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Controls", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Basics", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Bingo Rules", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Credits", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[4], asset);
        }

        /// <summary>
        /// Each choice pushes a freshly constructed help state onto parent without popping this
        /// menu first. An index outside 0 to 4 pushes nothing.
        /// </summary>
        protected override void StateChange()
        {
            switch (currentMenu)
            {
                case 0: //tutorial
                    parent.Push(new TutorialState(parent));
                    break;
                case 1: //controls
                    parent.Push(new ControlsState(parent));
                    break;
                case 2: //basics
                    parent.Push(new BasicsState(parent));
                    break;
                case 3: //rules
                    parent.Push(new RulesState(parent));
                    break;
                case 4: //credits
                    parent.Push(new CreditsState(parent));
                    break;
            }
        }
    }
}
