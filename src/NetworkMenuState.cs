using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
#if LIVE || SERVER
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
#endif

namespace BingoParty
{
    public class NetworkMenuState : BaseMenuState
    {
        // Create our NetworkMenuState object for the current StateManager instance
        public NetworkMenuState(StateManager newParent)
            : base(newParent)
        {
#if SERVER || LIVE
            // Set rich presence
            this.SetPresence(GamerPresenceMode.AtMenu);
#endif
        }

        protected override void CreateMenu()
        {
            // Set the title
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                       text.CreateTextOutline(BaseState.defaultTitleFont, 512, 128, 2.5f,
                                                              Constants.MENU_TITLE_SIZE, "Net Game", true,
                                                              Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                                       Constants.MENU_TITLE_POSITION, asset);

            // Set the sidebar
            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR),
                                         new Texture2D[]{text.CreateText(BaseState.defaultFont, 768, 768, 
                                                        Constants.MENU_SIDEBAR_FONT_SIZE, Text.NETWORK_LIVE, true, Constants.MENU_FONT_COLOR),
                                                        text.CreateText(BaseState.defaultFont, 768, 768, 
                                                        Constants.MENU_SIDEBAR_FONT_SIZE, Text.NETWORK_JOIN_LIVE, true, Constants.MENU_FONT_COLOR),
                                                        text.CreateText(BaseState.defaultFont, 768, 768, 
                                                        Constants.MENU_SIDEBAR_FONT_SIZE, Text.NETWORK_LINK, true, Constants.MENU_FONT_COLOR),
                                                        text.CreateText(BaseState.defaultFont, 768, 768, 
                                                        Constants.MENU_SIDEBAR_FONT_SIZE, Text.NETWORK_JOIN_LINK, true, Constants.MENU_FONT_COLOR)},
                                                        Constants.MENU_SIDEBAR_POSITION, asset);

            // Set the options
            menuOption = new MenuOption[4];
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, 
                                                           "New Live Game", true, Constants.MENU_FONT_COLOR), 
                                           Constants.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Join Live Game", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "New Link Game", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                           text.CreateText(BaseState.defaultFont, 512, 128, Constants.MENU_OPTION_SIZE,
                                                           "Join Link Game", true, Constants.MENU_FONT_COLOR),
                                           Constants.MENU_POSITION[3], asset);
        }
        
        protected override void StateChange()
        {
#if LIVE
            if (!(Guide.IsVisible))
            {
                if (currentPlayer == null)
                {
                    Guide.ShowSignIn(1, true);
                    return;
                }

                switch (currentMenu)
                {
                    case 0://LIVE
                        if (Guide.IsTrialMode)
                            parent.Push(new PurchaseMenuState(parent, currentPlayer.PlayerIndex));
                        else
                            parent.Push(new GameMenuState(parent, NetworkSessionType.PlayerMatch));
                        break;
                    case 1://LIVE
                        if (Guide.IsTrialMode)
                            parent.Push(new PurchaseMenuState(parent, currentPlayer.PlayerIndex));
                        else
                            parent.Push(new FindGameState(parent, NetworkSessionType.PlayerMatch));
                        break;
                    case 2://LINK
                        parent.Push(new GameMenuState(parent, NetworkSessionType.SystemLink));
                        break;
                    case 3://LINK
                        parent.Push(new FindGameState(parent, NetworkSessionType.SystemLink));
                        break;
                }
            }
#endif
        }
    }
}
