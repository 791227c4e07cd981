/*
 * Shows a read-only screen of the player's statistics. Three text panels lie side by side over a
 * background: labels in one, win counts in the next, and play counts and totals in the third. It
 * uses BaseMenuState for the title, cancel prompt and rotate animations but has no selectable
 * entries, so only cancel (B or Back) has an effect, returning to the previous menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace BingoParty {
    public class StatMenuState : BaseMenuState {
        private MenuOption background;
        private MenuOption statText;
        private MenuOption statWon;
        private MenuOption statPlayed;

        public StatMenuState(StateManager newParent)
            : base(newParent) {

            // -1 makes the base handlers skip navigation and sounds. It is set here because the
            // base constructor resets currentMenu to 0 after CreateMenu.
            currentMenu = -1;
            showSidebar = false;
            showShadows = false;

            SetPresence(GamerPresenceMode.AtMenu);
        }

        /// <summary>
        /// Called from the base constructor, so the statistics are read once when the screen is
        /// built and are not refreshed while it exists.
        /// </summary>
        protected override void CreateMenu() {
            background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND), Constants.INSTRUCTION_POSITION, asset);

            menuOption = new MenuOption[0];

            statText = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, "\nRat:\nBingo:\nFire:\nHouse:\nMiscalls:\nFireballs:\nCards Played:", false, Constants.MENU_FONT_COLOR), Constants.STAT_TEXT_POSITION, asset);

            // Rows line up with the labels: the header line, then the four win counts beside the
            // first four labels.
            statWon = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, "Won\n" + profile.GetProfileStat(StatType.GAMES_WON_30) + "\n" + profile.GetProfileStat(StatType.GAMES_WON_75) + "\n" + profile.GetProfileStat(StatType.GAMES_WON_80) + "\n" + profile.GetProfileStat(StatType.GAMES_WON_90) + "\n\n\n", false, Constants.MENU_FONT_COLOR, new Vector2(0.0f, 2.5f)), Constants.STAT_WON_POSITION, asset);
            // After the header and four played counts, the last three values sit beside the
            // Miscalls, Fireballs and Cards Played labels.
            statPlayed = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, "/ Played\n/ " + profile.GetProfileStat(StatType.GAMES_PLAYED_30) + "\n/ " + profile.GetProfileStat(StatType.GAMES_PLAYED_75) + "\n/ " + profile.GetProfileStat(StatType.GAMES_PLAYED_80) + "\n/ " + profile.GetProfileStat(StatType.GAMES_PLAYED_90) + "\n" + profile.GetProfileStat(StatType.GAMES_MISCALLED) + "\n" + profile.GetProfileStat(StatType.FIREBALLS) + "\n" + profile.GetProfileStat(StatType.CARDS_PLAYED), false, Constants.MENU_FONT_COLOR), Constants.STAT_PLAYED_POSITION, asset);

            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, "Player Stats", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.MENU_TITLE_POSITION, asset);
    
        }

        public override void Draw() {
            base.Draw();

            // base.Draw turns blending off at its end, so blending is enabled again before drawing
            // the panels on top.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            background.Draw(viewMatrix, projMatrix, false, false);
            statText.Draw(viewMatrix, projMatrix, false, false);
            statWon.Draw(viewMatrix, projMatrix, false, false);
            statPlayed.Draw(viewMatrix, projMatrix, false, false);

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        protected override bool ShowCursor() {
            return false;
        }

        protected override void StateChange() {
        }

        /// <summary>
        /// Empty, so A neither starts the rotate-out nor sets pushMenu, and the empty StateChange
        /// is never reached.
        /// </summary>
        public override void Button_A_Pressed() {
        }

        public override void Button_Left_Pressed() {
        }

        public override void Button_Right_Pressed() {
        }
    }
}
