using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace BingoParty
{
	// The player stats page shown over a game from the pause menu.
	public class StatSubstate : StatMenuState
	{
		GameState parentState;

		public bool isActive;

		public StatSubstate(StateManager newParent, GameState newParentState) : base(newParent)
		{
			isActive = false;

			parentState = newParentState;
		}

		public override void Button_B_Pressed()
		{
			audio.PlaySound("cancel");
			PopMenu();
		}

		public override void EnterState()
		{
			// The counts may have changed since the game began
			CreateMenu();
			base.EnterState();
			isActive = true;
		}

		public override void PopMenu()
		{
			isActive = false;
			parentState.pauseMenu.EnterState();
		}
	}
}
