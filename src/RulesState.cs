/*
 * Builds a seven-page rules screen from three parallel picture lists that all start on the same
 * entry: a page counter, a rules text and a title. CreateMenu fills each list in the same page
 * order, so the same index means the same page in all three. The left and right handlers step all
 * three lists together, which keeps counter, text and title on the same page. Draw renders the
 * inherited menu and then lays the rules text over its backdrop with alpha blending.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    /// <summary>
    /// Keeps the backdrop and rules text in their own fields rather than in menuOption, so Draw
    /// renders them itself.
    /// </summary>
    public class RulesState: BaseMenuState
    {
        MenuOption background;
        MenuOption instructions;

        /// <summary>
        /// currentMenu is set to -1, outside the only index 0 that menuOption will hold, and the
        /// sidebar and shadows are turned off for this screen.
        /// </summary>
        public RulesState(StateManager newParent):base(newParent)
        {
            currentMenu = -1;
            showSidebar = false;
            showShadows = false;

            SetPresence(GamerPresenceMode.TutorialMode);
        }

        protected override void CreateMenu()
        {
            // The backdrop uses the same model and position as the rules text, so the text is
            // drawn over it.
            background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND), Constants.INSTRUCTION_POSITION, asset);

            // menuOption holds only the page counter, at index 0, which both paging handlers use.
            menuOption = new MenuOption[1];

            // The counter labels are fixed strings, so adding or removing a page means changing
            // the "n / 7" labels, the rules texts and the titles together.
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] { 
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "1 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "2 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "3 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "4 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "5 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "6 / 7", true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "7 / 7", true, Constants.MENU_FONT_COLOR)}, Constants.INSTRUCTION_PAGE_POSITION, asset);
            
            // Each rules text is drawn onto a larger 800 by 600 texture than the 512 by 128
            // counter and title textures.
            instructions = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), new Texture2D[] { 
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_1, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_2, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_3, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_4, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_5, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_6, true, Constants.MENU_FONT_COLOR),
                                           text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.RULES_7, true, Constants.MENU_FONT_COLOR)}, Constants.INSTRUCTION_POSITION, asset);

            // Titles are drawn with a black outline of width 2.5 around the title colour, in the
            // same page order as the rules texts.
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] {  
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_1, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_2, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_3, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_4, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_5, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_6, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                           text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, Text.RULES_TITLE_7, true,  Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero)}, Constants.MENU_TITLE_POSITION, asset);
        }

        

        public override void Draw()
        {
            // The inherited menu is drawn first, so the backdrop and rules text end up on top of
            // it.
            base.Draw();

            // Alpha blending uses source alpha and inverse source alpha, so the transparent parts
            // of the text texture show the backdrop behind it.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // The backdrop must be drawn before the rules text, or it would hide the text.
            background.Draw(viewMatrix, projMatrix, false, false);
            instructions.Draw(viewMatrix, projMatrix, false, false);

            // Blending is turned off again so that it does not carry over into later drawing.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }


        protected override bool ShowCursor()
        {
            return false;
        }

        protected override void StateChange()
        {
        }

        /// <summary>
        /// The override is empty and does not call the base method, so the A button does nothing on
        /// this screen.
        /// </summary>
        public override void Button_A_Pressed()
        {
        }

        /// <summary>
        /// The counter, rules text and title step back together, so all three stay on the same
        /// page.
        /// </summary>
        public override void Button_Left_Pressed()
        {
            audio.PlaySound("optionSlide");
            menuOption[0].Prev();
            instructions.Prev();
            menuTitle.Prev();
        }

        /// <summary>
        /// Mirrors the left handler, stepping all three lists forward in the same order.
        /// </summary>
        public override void Button_Right_Pressed()
        {
            audio.PlaySound("optionSlide");
            menuOption[0].Next();
            instructions.Next();
            menuTitle.Next();
        }
    }
}
