/*
 * Shows a controls instruction picture over a background panel as a menu substate with no
 * selectable options, no cursor, no sidebar and no shadows. The owning GameState is passed in so
 * leaving can hand control back to it. EnterState sets isActive, and pressing B plays a cancel
 * sound and calls PopMenu, which clears isActive and re-enters the parent's pause menu without
 * calling the base PopMenu. CreateMenu builds a title, the background and the controls picture,
 * and Draw layers them after the base menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
	// Required custom state:
	// 1. CreateMenu()
	// 2. Draw()
	// 3. StateChange()
	// Optional custom state
	public class ControlsSubstate : BaseMenuState
	{
		MenuOption background;
		MenuOption controls;

		GameState parentState;

		public bool isActive;

		public ControlsSubstate(StateManager newParent, GameState newParentState) : base(newParent)
		{
			currentMenu = -1;
			isActive = false;
			showSidebar = false;
			showShadows = false;

			parentState = newParentState;

			SetPresence(GamerPresenceMode.TutorialMode);
		}

		protected override void CreateMenu()
		{
			background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND), Constants.INSTRUCTION_POSITION, asset);
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, "Controls", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.MENU_TITLE_POSITION, asset);
			// An empty option array gives the base menu nothing to select or navigate.
			menuOption = new MenuOption[0];
			controls = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_CONTROLS), Constants.INSTRUCTION_POSITION, asset);
		}

		public override void Draw()
		{
			base.Draw();

			// Draw appropriate controls
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

			// Draw controls background
			background.Draw(viewMatrix, projMatrix, false, false);

			// Draw controls text
			controls.Draw(viewMatrix, projMatrix, false, false);

			// Blending is switched back off so later drawing is not alpha blended.
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
		}

		protected override void StateChange()
		{

		}

		public override void Button_B_Pressed()
		{
			audio.PlaySound("cancel");
			PopMenu();
		}

		public override void EnterState()
		{
			base.EnterState();
			isActive = true;
		}

		protected override bool ShowCursor()
		{
			return false;
		}

		public override void PopMenu()
		{
			isActive = false;
			// Control returns to the parent's pause menu, not through the base menu stack.
			parentState.pauseMenu.EnterState();
		}
	}
}
