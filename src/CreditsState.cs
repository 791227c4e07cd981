/*
 * Shows a single static credits screen. CreateMenu loads a background panel, a "Credits" title and
 * a credits image. Draw renders the base state, then the panel and the image with alpha blending.
 * The screen has no options, and every input handler and StateChange is empty.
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
   public class CreditsState : BaseMenuState
   {
      #region Fields

      /// <summary>
      /// Panel drawn behind the credits image.
      /// </summary>
      private MenuOption background;

      /// <summary>
      /// Static credits image, placed at the same position as the background and drawn after it so
      /// it lies on top.
      /// </summary>
      private MenuOption credits;

      #endregion // Fields

      #region Initialization

      public CreditsState( StateManager newParent )
         : base(newParent)
      {
         // -1 is outside the range of the empty menuOption array, so nothing counts as selected.
         currentMenu = -1;
         showSidebar = false;
         showShadows = false;

         // Set presence
         SetPresence(GamerPresenceMode.TutorialMode);
      }

      #endregion // Initialization

      #region Graphics Initialization

      protected override void CreateMenu()
      {
         // Model and Option Graphics
         background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), 
                                     asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND),
                                     Constants.INSTRUCTION_POSITION, asset);

         // An empty option array leaves nothing to select or move between.
         menuOption = new MenuOption[0];

         menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                    text.CreateTextOutline( defaultTitleFont, 512, 128,
                                                                        2.5f, Constants.MENU_TITLE_SIZE, "Credits", true,
                                                                        Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                                                        Constants.MENU_TITLE_POSITION, asset);

         menuOption = new MenuOption[0];

         credits = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE),
                                        asset.LoadTexture(AssetManager.TEXTURE_CREDITS), Constants.INSTRUCTION_POSITION, asset);

      }

      #endregion // Graphics Initialization

      #region Draw

      public override void Draw()
      {
         // Draw background first (so everything else goes on top)
         base.Draw();

         // Alpha blending lets transparent parts of the credits image show the background beneath.
         // Blending is switched off again after both draws so later drawing is unaffected.
         graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
         graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
         graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

         background.Draw(viewMatrix, projMatrix, false, false);

          // Drawn after the background so the credits sit on top of the panel.
          credits.Draw(viewMatrix, projMatrix, false, false);

         graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;

      }

      #endregion // Draw

      #region Misc Methods

      protected override bool ShowCursor()
      {
         return false;
      }

      protected override void StateChange()
      {
      }

      #endregion // Misc Methods

      #region Input Methods

      /// <summary>
      /// All three input handlers are empty, so no button starts an action of its own on this
      /// screen.
      /// </summary>
      public override void Button_A_Pressed()
      {
      }

      public override void Button_Left_Pressed()
      {
      }

      public override void Button_Right_Pressed()
      {
      }

      #endregion // Input Methods
   }
}
