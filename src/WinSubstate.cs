/*
 * Shows a "Winners" panel over the game, listing one name for each entry in the parent GameState's
 * winners list, or a "No winners" line when that list is empty. CreateMenu builds 31 blank name
 * slots at fixed positions, and NewWinner gives a slot its text after a winner has been recorded.
 * The panel has no selectable options and ignores A and B. EnterState sets isActive, and PopMenu
 * clears it while handing control back to the parent GameState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace BingoParty
{
	public class WinSubstate : BaseMenuState
	{
		private MenuOption background;
		private GameState parentState;
		private MenuOption[] names;
		private MenuOption noWinner;
		public bool isActive;
		public WinSubstate(StateManager newParent, GameState newParentState) : base(newParent)
		{
			showCancel = false;
			showSidebar = false;
			showShadows = false;
			parentState = newParentState;
			isActive = false;
			currentMenu = -1;
			SetPresence(GamerPresenceMode.ConfiguringSettings);
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
			text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f,
			Constants.MENU_TITLE_SIZE, "Winners", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
			Constants.MENU_TITLE_POSITION, asset);
		}

		protected override void CreateMenu()
		{
			background = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_INSTRUCTIONS_BACKGROUND), Constants.INSTRUCTION_POSITION, asset);
			// The panel has no option entries of its own.
			menuOption = new MenuOption[0];
			noWinner = new MenuOption(
				asset.LoadModel(AssetManager.MODEL_MENU),
				text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "No winners", true,
						Constants.MENU_FONT_COLOR),
				Constants.NO_WINNER_POSITION,
				asset);
			names = new MenuOption[31];
			for (int i = 0; i < 31; i++) {
				names[i] = new MenuOption(
					asset.LoadModel(AssetManager.MODEL_MENU),
					Constants.WINNER_GAMERTAG_POSITION[i],
					asset);
			}
		}
		public override void Draw()
		{
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
			background.Draw(viewMatrix, projMatrix, false, false);
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
			// The base menu is drawn with depth testing off, and depth testing is switched back on
			// at the end of Draw.
			graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
			base.Draw();
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
			if (parentState.winners.Count == 0) {
				noWinner.Draw(viewMatrix, projMatrix, false, false);
			} else {
				// Only slots 0 to Count-1 are drawn, and these are the slots NewWinner has filled.
				for (int i = 0; i < parentState.winners.Count; i++) {
					names[i].Draw(viewMatrix, projMatrix, false, false);
				}
			}

			graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
		}

		public void NewWinner(string newName) {
			// Must be called after the winner is added to parentState.winners: with one winner
			// recorded, Count is 1 and the name goes into slot 0.
			names[parentState.winners.Count - 1].Texture = text.CreateText(defaultFont, 512, 128, Constants.WINNER_FONT_SIZE, newName, true, Constants.MENU_FONT_COLOR);
		}

		protected override void StateChange()
		{
		}

		public override void Button_A_Pressed()
		{
		}

		public override void Button_B_Pressed()
		{
		}
		public override void EnterState()
		{
			base.EnterState();
			isActive = true;
		}
		public override void PopMenu()
		{
			// Rather than removing itself, the substate re-enters the parent GameState and marks
			// itself inactive.
			parentState.EnterState();
			isActive = false;
		}
	}
}
