/*
 * Shows a thirteen-page tutorial in which a page counter, a title and an instruction panel advance
 * together. CreateMenu renders each page's counter label, title and instruction text into
 * textures, with one array of thirteen per element, so a single page number picks the matching
 * entry in all three. The left and right buttons call Prev or Next on all three elements in the
 * same order, which keeps their page indices aligned. Draw lets the base state draw first. It then
 * draws the background panel and the current instruction page with alpha blending switched on only
 * for those two draws.
 */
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
   /// <summary>
   /// A menu state with no selectable options. Its one menu entry serves as a page counter, and the
   /// A button and StateChange do nothing, so input only moves between pages.
   /// </summary>
   public class BasicsState : BaseMenuState
   {
      #region Fields

      /// <summary>
      /// Single-texture panel drawn behind the instruction text; it does not change with the page.
      /// </summary>
      private MenuOption background;

      /// <summary>
      /// Thirteen-page instruction panel. Its page must stay in step with menuOption[0] and
      /// menuTitle, because the left and right handlers move all three by one page each time.
      /// </summary>
      private MenuOption instructions;
      #endregion // Fields

      #region Initialization

      public BasicsState(StateManager newParent)
         : base(newParent)
      {
         // -1 lies outside the index range of menuOption, so no entry is marked as the current
         // one.
         currentMenu = -1;
         // Sidebar and shadows are switched off, and CreateMenu builds no menuSidebar for this
         // screen.
         showSidebar = false;
         showShadows = false;

         // Set presence
         SetPresence(GamerPresenceMode.TutorialMode);
      }

      #endregion // Initialization

      #region Graphics Initialization

      /// <summary>
      /// Builds every texture up front, so paging only changes which existing texture is shown. The
      /// three arrays must keep the same length and order, since page n uses entry n-1 of each. For
      /// example, page 4 shows "4 / 13", INSTRUCTIONS_4 and INSTRUCTIONS_TITLE_4. Adding a page
      /// means adding an entry to all three arrays and changing the "/ 13" label text.
      /// </summary>
      protected override void CreateMenu()
      {
         background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE),
                                     asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND),
                                     Constants.INSTRUCTION_POSITION, asset);

         // One entry only: the page counter, placed at INSTRUCTION_PAGE_POSITION rather than in a
         // menu slot.
         menuOption = new MenuOption[1];

         // Counter labels are literal strings, so their total of 13 has to be kept equal to the
         // array lengths by hand.
         menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                        new Texture2D[13] {
                                       text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "1 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "2 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "3 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "4 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "5 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "6 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "7 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "8 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "9 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "10 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "11 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "12 / 13", true, Constants.MENU_FONT_COLOR),
                                             text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "13 / 13", true, Constants.MENU_FONT_COLOR)
                                        }, Constants.INSTRUCTION_PAGE_POSITION, asset);

         // Instruction text is rendered into an 800 by 600 texture, a larger canvas than the 512
         // by 128 counter and title labels, at INSTRUCTION_FONT_SIZE.
         instructions = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE),
          new Texture2D[13] {
                                   text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_1, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_2, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_3, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_4, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_5, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_6, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_7, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_8, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_9, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_10, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_11, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_12, true, Constants.MENU_FONT_COLOR),
                                                text.CreateText(defaultFont, 800, 600, Constants.INSTRUCTION_FONT_SIZE, Text.INSTRUCTIONS_13, true, Constants.MENU_FONT_COLOR)
                                        }, Constants.INSTRUCTION_POSITION, asset);

          // Per-page titles, drawn with a black outline around TITLE_FONT_COLOR text. menuTitle is
          // assigned here as a paged element so the input handlers can step it together with the
          // other two.
          menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                          new Texture2D[13] {
                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_1, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                 text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_2, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                    text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_3, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_4, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_5, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_6, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_7, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_8, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_9, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_10, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_11, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_12, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), 
                                                               text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,Constants.MENU_TITLE_SIZE, Text.INSTRUCTIONS_TITLE_13, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero) 
                                                            }, 
                                                          Constants.MENU_TITLE_POSITION, asset);

      }

      #endregion // Graphics Initialization

      #region Draw

      /// <summary>
      /// Draw order decides what overlaps: the base state first, then the background, then the
      /// instruction page on top of it.
      /// </summary>
      public override void Draw()
      {
         // Draw background first (so everything else goes on top)
         base.Draw();

         // Standard alpha blending sets each output pixel to the source times source alpha plus
         // the destination times one minus source alpha. A text pixel with alpha 0.25 therefore
         // keeps 75 percent of what lies under it, and fully transparent pixels leave the
         // background visible.
         graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
         graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
         graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

         // Drawn before the instructions so the page text sits over this panel rather than being
         // covered by it.
         background.Draw(viewMatrix, projMatrix, false, false);

         instructions.Draw(viewMatrix, projMatrix, false, false);

         // Blending is switched off again so later drawing in the frame does not inherit this
         // render state.
         graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
      }

      #endregion // Draw

      #region Misc Methods

      /// <summary>
      /// No cursor, since there is nothing to select on this screen.
      /// </summary>
      protected override bool ShowCursor()
      {
         return false;
      }

      /// <summary>
      /// Left empty because no page leads to another state.
      /// </summary>
      protected override void StateChange()
      {
      }

      #endregion // Misc Methods

      #region Input Methods

      /// <summary>
      /// A does nothing here; pages change only with left and right.
      /// </summary>
      public override void Button_A_Pressed()
      {
      }

      /// <summary>
      /// Plays the slide sound, then steps the counter, the instructions and the title back one
      /// page. All three must be moved together, because skipping one would show a title or counter
      /// from a different page than the text.
      /// </summary>
      public override void Button_Left_Pressed()
      {
         audio.PlaySound("optionSlide");
         menuOption[0].Prev();
         instructions.Prev();
         menuTitle.Prev();
      }

      /// <summary>
      /// Mirror of the left handler, stepping all three elements forward one page.
      /// </summary>
      public override void Button_Right_Pressed()
      {
         audio.PlaySound("optionSlide");
         menuOption[0].Next();
         instructions.Next();
         menuTitle.Next();
      }

      #endregion // Input Methods
   }
}
