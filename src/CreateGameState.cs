#region File Description
//-----------------------------------------------------------------------------
// CreateGameState.cs
//
// Handles the new game configuration before game starts.
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
#endregion

namespace BingoParty
{
    ///<summary>
    ///Handles the new game configuration screen before starting the game
    ///</summary>
    public class CreateGameState : BaseMenuState
    {
        //Adjust the cut options depending on the session type
        NetworkSessionType sessionType;
        CardType cardType;

        public CreateGameState(StateManager newParent, NetworkSessionType newSession, CardType newCard)
            : base(newParent)
        {
            sessionType = newSession;
            cardType = newCard;
            //Remove privacy setting unless this is a player match
            if (sessionType != NetworkSessionType.PlayerMatch)
            {
                Array.Resize<MenuOption>(ref menuOption, 5);
                Array.Resize<Texture2D>(ref menuSidebar.texture, 5);
            }
            if (cardType != CardType.BALLS_75)
            {
                if (menuOption.Length == 6)
                {
                    menuOption[5].position = menuOption[4].position;
                    menuOption[4] = menuOption[5];
                    Array.Resize<MenuOption>(ref menuOption, 5);
                    menuSidebar.texture[4] = menuSidebar.texture[5];
                    Array.Resize<Texture2D>(ref menuSidebar.texture, 5);
                }
                else
                {
                    Array.Resize<MenuOption>(ref menuOption, 4);
                    Array.Resize<Texture2D>(ref menuSidebar.texture, 4);
                }
            }
            SetPresence(GamerPresenceMode.AtMenu);
        }

        protected override void CreateMenu()
        {
            menuTitle = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(
                    defaultTitleFont,//The font type to use.
                    512, 128,//Resolution of text image.
                    2.5f,//Size difference between text and surrounding texture.
                    Constants.MENU_TITLE_SIZE,//Font size.
                    "New Game",//String of text.
                    true,//Allow text to get cut off.
                    Constants.TITLE_FONT_COLOR,//Text color.
                    Color.Black,//Outline color.
                    Vector2.Zero),//Relative center of text in image.
                Constants.MENU_TITLE_POSITION,
                asset);

            //Menu sidebar options
            menuSidebar = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_SIDEBAR),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_CARDS,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_ATMOSPHERE,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_CALLER_TYPE,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_CALLING_SPEED,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_TYPE,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        768, 768,//Resolution of text image.
                        Constants.MENU_SIDEBAR_FONT_SIZE,//Font size.
                        Text.CREATE_PRIVATE,//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_SIDEBAR_POSITION,
                asset);

            //Menu options
            menuOption = new MenuOption[6];
            //Card count menu
            menuOption[0] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 1 Card >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 2 Cards >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 3 Cards >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 4 Cards >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 5 Cards >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 6 Cards >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[0],
                asset);
            //Generic style options
            menuOption[1] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Casual >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Relaxed >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Strict >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[1],
                asset);
            //Caller type options
            menuOption[2] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Male >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Female >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Robot >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< No Caller >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[2],
                asset);
            //Calling speed menu
            menuOption[3] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 5 Seconds >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 10 Seconds >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 15 Seconds >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 20 Seconds >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< 30 Seconds >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[3],
                asset);
            //Pattern list menu
            menuOption[4] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Normal >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Advanced >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< All >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[4],
                asset);
            //Session privacy options
            menuOption[5] = new MenuOption(
                asset.LoadModel(AssetManager.MODEL_MENU),
                new Texture2D[]{
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Public Game >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR),//Text color.
                    text.CreateText(
                        defaultFont,//The font type to use.
                        512, 128,//Resolution of text image.
                        Constants.MENU_OPTION_SIZE,//Font size.
                        "< Friends Only >",//String of text.
                        true,//Allow text to get cut off.
                        Constants.MENU_FONT_COLOR)},//Text color.
                Constants.MENU_POSITION[5],
                asset);
            //Make menu options available
            menuOption[0].canSlide = true;
            menuOption[1].canSlide = true;
            menuOption[2].canSlide = true;
            menuOption[3].canSlide = true;
            menuOption[4].canSlide = true;
            menuOption[5].canSlide = true;
        }
        //Action to perform upon select
        protected override void StateChange()
        {
            try
            {
                //Prepare random numbers for previews
                Random randomPreview = new Random();
                //Local game settings, don't assume these are initialized
                NetworkSessionProperties prop = new NetworkSessionProperties();
                //Player configurations for different modes
                prop[0] = (int)cardType;//Type of game
                prop[1] = menuOption[1].Selected();//Style of game
                prop[2] = menuOption[2].Selected();//Caller type
                prop[3] = menuOption[3].Selected();//Calling speed
                prop[6] = randomPreview.Next(0, Parlor.TYPE_COUNT);//Preview type
                prop[7] = randomPreview.Next(0, Parlor.NAME_COUNT);//Preview name
                if (cardType == CardType.BALLS_75)
                    prop[4] = menuOption[4].Selected();//Pattern list
                else
                    prop[4] = (int)PatternList.NONE;//No pattern list
                //Create network session
                NetworkSession session;
                List<SignedInGamer> signInGamers = new List<SignedInGamer>(1);
                signInGamers.Add(profile.CurrentPlayer());

                if (sessionType == NetworkSessionType.PlayerMatch)
                {
                    //Private slots for friends only, none for public
                    if(cardType == CardType.BALLS_75 && menuOption[5].Selected() == (int)NSAvailability.FRIENDS
                            || cardType != CardType.BALLS_75 && menuOption[4].Selected() == (int)NSAvailability.FRIENDS)
                        session = NetworkSession.Create(
                            NetworkSessionType.PlayerMatch, signInGamers,
                            (int)MaxGamerCount.BINGO, 30, prop);
                    else
                        session = NetworkSession.Create(
                            NetworkSessionType.PlayerMatch, signInGamers,
                            (int)MaxGamerCount.BINGO, (int)NSAvailability.PUBLIC, prop);
                }
                //Same as Player match, without friends settings
                else if (sessionType == NetworkSessionType.SystemLink)
                    session = NetworkSession.Create(NetworkSessionType.SystemLink,
                        signInGamers, (int)MaxGamerCount.BINGO, (int)NSAvailability.PUBLIC, prop);
                //Create a local session
                else
                    session = NetworkSession.Create(NetworkSessionType.Local,
                        signInGamers, (int)MaxGamerCount.LOCAL, (int)NSAvailability.PUBLIC, prop);
                //Create action fails without networking
                if (session != null)
                {
                    //We've reached the point of no return, start the session and move on
                    session.AllowHostMigration = true;
                    session.AllowJoinInProgress = true;

                    parent.Push(new GameState(parent, session, (CardCount)(menuOption[0].Selected() + 1)));
                }
                else
                {
                    if (!Guide.IsVisible)
                    {
                        //Could not start session for some unknown reason
                        Guide.BeginShowMessageBox("Unknown Error",
                            "Could not create network session.",
                            new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                }
            }
            catch (Exception e)
            {
                EnterState();//View menu again
                //If the guide is visible, fail silently
                //Display any error messages if the guide isn't showing
                if (!Guide.IsVisible)
                {
                    try
                    {
                        //Errors are another reason that we may not be able to start a session
                        Guide.BeginShowMessageBox("Error", "Could not create session: " + e.Message,
                                new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
