/*
 * Trial-mode upsell menu offering to open the marketplace or to exit. Update checks
 * Guide.IsTrialMode every frame; once the game is no longer a trial, the menu pops itself and, if
 * it was reached through an invite, pushes the invite card for the stored gamer. Choosing Purchase
 * checks the player's purchase privilege and opens the marketplace, showing an error box on any
 * failure. Choosing Exit calls parent.Exit().
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class PurchaseMenuState : BaseMenuState
    {
        /// <summary>
        /// Only used when invite is true; the two-argument constructor leaves it null.
        /// </summary>
        SignedInGamer gamer;
        PlayerIndex player;
        bool invite;

        /// <summary>
        /// Entry point for a menu not reached through an invite: invite is false and there is no
        /// gamer.
        /// </summary>
        public PurchaseMenuState(StateManager newParent, PlayerIndex newPlayer)
            : this(newParent, newPlayer, false, null)
        {
        }

        public PurchaseMenuState(StateManager newParent, PlayerIndex newPlayer, bool invited, SignedInGamer newGamer)
            : base(newParent)
        {
            player = newPlayer;
            invite = invited;
            gamer = newGamer;
            SetPresence(GamerPresenceMode.InGameStore);
        }

        protected override void CreateMenu()
        {
            menuTitle = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateTextOutline(
                    defaultTitleFont, 
                    512,
                    128,
                    2.5f,
                    Constants.MENU_TITLE_SIZE, 
                    "Want More?", 
                    true, 
                    Constants.TITLE_FONT_COLOR, 
                    Color.Black, 
                    Vector2.Zero),
                Constants.MENU_TITLE_POSITION, asset);

            menuOption = new MenuOption[2];
            menuOption[0] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Purchase", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Exit", true, Constants.MENU_FONT_COLOR), 
                Constants.MENU_POSITION[1], asset);

            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), new Texture2D[] { 
                text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.PURCHASE_1, true, Constants.MENU_FONT_COLOR), 
                text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.PURCHASE_2, true, Constants.MENU_FONT_COLOR) }, Constants.MENU_SIDEBAR_POSITION, asset);
        }

        public override void Update(GameTime gameTime)
        {
            // The trial check runs before any input handling, so a purchase completed in the
            // marketplace is noticed on the next Update and the menu closes without a button
            // press.
            if (!Guide.IsTrialMode)
            {
                parent.Pop();
                if (invite)
                {
                    parent.Push(new InviteCardState(parent, gamer));
                }
            }
            else
            {
                base.Update(gameTime);  //guide currently shown, wait until there is feedback to look again
            }
        }

        protected override void StateChange()
        {
            switch (currentMenu)
            {
                case 0: //purchase
                    try 
                    {
                        pushMenu = false;

                        // Looks up the signed-in gamer by the PlayerIndex given at construction,
                        // not by the gamer field. A refused privilege is turned into an exception
                        // so it shares the catch below with any other failure.
                        if(!SignedInGamer.SignedInGamers[player].Privileges.AllowPurchaseContent)
                        {
                            throw new GamerPrivilegeException();
                        }

                        // The marketplace opens only when no guide is on screen; otherwise nothing
                        // happens and the player can choose again.
                        if (!Guide.IsVisible)
                        {
                            Guide.ShowMarketplace(player);
                        }
                    }
                    catch (Exception)
                    {
                        // Same guard as above, plus an empty catch, so a failure to show the error
                        // box cannot escape StateChange.
                        if (!Guide.IsVisible)
                        {
                            try
                            {
                                Guide.BeginShowMessageBox("Error", "Could not open marketplace: you may not have permission to purchase this game or may not be signed in.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    break;
                // Exit ends through parent.Exit() instead of popping back to an earlier state.
                case 1: //exit
                    parent.Exit();
                    break;
            }
        }
    }
}
