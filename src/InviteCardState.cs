using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace BingoParty
{
	// The card count menu for an accepted invite: joins the session the gamer was invited to.
	public class InviteCardState : FindCardState
	{
		SignedInGamer gamer;

		public InviteCardState(StateManager newParent, SignedInGamer newGamer)
			: base(newParent, null)
		{
			gamer = newGamer;
		}

		protected override NetworkSession Join()
		{
			return NetworkSession.JoinInvited(new SignedInGamer[] { gamer });
		}
	}
}
