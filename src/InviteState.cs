/*
 * A storage state for an invited gamer. On its state change it removes itself, then sends the
 * gamer to the purchase menu while the game is a trial, or otherwise to the invite card.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class InviteState : StorageState
    {
        public InviteState(StateManager newParent, SignedInGamer newGamer)
            : base(newParent, newGamer)
        {
        }

        protected override void StateChange()
        {
            //exit save game message
            parent.Pop();

            //open invitation or purchase menu
            if (Guide.IsTrialMode)
            {
                // true marks the purchase menu as reached from an invite, so a completed purchase
                // continues on to InviteCardState.
                parent.Push(new PurchaseMenuState(parent, gamer.PlayerIndex, true, gamer));
            }
            else
            {
                parent.Push(new InviteCardState(parent, gamer));
            }
        }
    }
}
