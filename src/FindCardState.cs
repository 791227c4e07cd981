/*
 * Shows a "Join Game" menu whose one sliding entry picks how many cards, from one to six, to play
 * in a network session that was found before this state was built. StateChange joins that session
 * through Join and pushes a GameState that owns the new session and the chosen card count. If
 * joining or pushing throws, the error is shown in a message box when the Guide is not already up,
 * any session that was joined is disposed, and the state pops itself. Join is virtual, so a
 * subclass can change how the session is obtained while keeping this error handling.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace BingoParty
{
	public class FindCardState : BaseMenuState
	{
		/// <summary>
		/// The session to join, set once in the constructor and only read when StateChange calls
		/// Join.
		/// </summary>
		AvailableNetworkSession session;

		public FindCardState(StateManager newParent, AvailableNetworkSession newSession)
			: base(newParent)
		{
			session = newSession;
			
			SetPresence(GamerPresenceMode.AtMenu);
		}

		protected override void CreateMenu()
		{
            // Title
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateTextOutline(defaultTitleFont, 
                                        512, 128,
                                        2.5f,
                                        Constants.MENU_TITLE_SIZE, "Join Game", true, 
                                        Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                Constants.MENU_TITLE_POSITION, asset);

			menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), new Texture2D[] { text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.CREATE_CARDS, true, Constants.MENU_FONT_COLOR) }, Constants.MENU_SIDEBAR_POSITION, asset);

			// The only entry is the card-count slider, so menuOption[0].Selected() is always the
			// card choice.
			menuOption = new MenuOption[1];
			
			// Create a MenuOption for each menu entry
			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
				new Texture2D[] { text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 1 Card >", true, Constants.MENU_FONT_COLOR),
					text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 2 Cards >", true, Constants.MENU_FONT_COLOR),
					text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 3 Cards >", true, Constants.MENU_FONT_COLOR),
					text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 4 Cards >", true, Constants.MENU_FONT_COLOR),
					text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 5 Cards >", true, Constants.MENU_FONT_COLOR),
					text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< 6 Cards >", true, Constants.MENU_FONT_COLOR) 
				},
			Constants.MENU_POSITION[0], asset);
			// Sliding lets left and right step through the six card labels.
			menuOption[0].canSlide = true;
		}
		
		protected virtual NetworkSession Join()
		{
			return NetworkSession.Join(session);
		}

		protected override void StateChange()
		{
			NetworkSession newSession = null;
			
			try
			{
				newSession = Join();
				// Adding one turns the zero-based slider index into the count shown on the label;
				// index 2, "< 3 Cards >", becomes (CardCount)3.
				parent.Push(new GameState(parent, newSession, (CardCount)(menuOption[0].Selected() + 1)));
			}
			catch (Exception error)
			{
				// If we couldn't join the session, display an error message, 
				// and return to the previous screen.
                if (!Guide.IsVisible)
                {
                    try
                    {
                        // The empty catch keeps a failure to show the box from skipping the
                        // Dispose and Pop below.
                        Guide.BeginShowMessageBox("Error", "Could not join session: it may be full or closed. " + error.Message, new[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch
                    {
                    }
                }

				// newSession is non-null only when Join succeeded and a later step such as the
				// Push threw, so the live session is not left open.
				if (newSession != null)
				{
					// If we managed to join the NetworkSession before failing,
					// dispose it before returning to the previous screen.
					newSession.Dispose();
				}

				// Removes this state so the player lands back on the previous screen.
				parent.Pop();
			}
		}
	}
}
