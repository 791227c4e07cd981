/*
 * Keeps a stack of game states in a list whose last element is the active one; only that state is
 * updated and drawn each frame. Push and Pop change the top and call EnterState on the new top.
 * Sign-out and accepted invites reset the stack directly. An empty stack stops audio and exits the
 * game on the next Update, which is how Exit ends the program.
 */
using System;
using System.Collections.Generic;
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
   public class StateManager : DrawableGameComponent
   {
      #region Fields

      /// <summary>
      /// Bottom of the stack at index 0, active state at the end.
      /// </summary>
      List<BaseState> stateList;

      IGraphicsDeviceService graphics;
      IInputInterface input;
      IAudioInterface audio;
      IAssetInterface asset;
      ITextInterface text;
      IProfileInterface profile;

      #endregion // Fields

      #region Initialization

      public StateManager(Game game)
         : base(game)
      {
      }

      public override void Initialize()
      {
         // Get Game required Services
         graphics = (IGraphicsDeviceService)Game.Services.GetService(typeof(IGraphicsDeviceService));
         input = (IInputInterface)Game.Services.GetService(typeof(IInputInterface));
         audio = (IAudioInterface)Game.Services.GetService(typeof(IAudioInterface));
         asset = (IAssetInterface)Game.Services.GetService(typeof(IAssetInterface));
         text = (ITextInterface)Game.Services.GetService(typeof(ITextInterface));
         profile = (IProfileInterface)Game.Services.GetService(typeof(IProfileInterface));

         // Create State List
         stateList = new List<BaseState>();
         // Added directly rather than through Push, so EnterState is not called on this first
         // state.
         stateList.Add(new StartState(this));

         // Invite Handling
         NetworkSession.InviteAccepted += new EventHandler<InviteAcceptedEventArgs>(NSInviteAccepted);

         // Sign Out handling
         SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

         base.Initialize();
      }

      /// <summary>
      /// End the game if the current gamer signs out
      /// </summary>
      private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
      {
         // Only the current player's sign-out resets the stack to a lone SelectState; sign-outs by
         // other gamers are ignored.
         if (e.Gamer == profile.CurrentPlayer())
         {
            stateList.Clear();
            stateList.Add(new SelectState(this));
         }
      }

      /// <summary>
      /// A running game on top is quit before the stack is cleared. SelectState is then placed
      /// beneath an InviteState, so popping the invite screen returns to selection.
      /// </summary>
      private void NSInviteAccepted(object sender, InviteAcceptedEventArgs e)
      {
         // Clear the State List
         if (stateList[stateList.Count - 1] is GameState)
         {
            ((GameState)stateList[stateList.Count - 1]).QuitGame();
         }

         stateList.Clear();
         stateList.Add(new SelectState(this));

         Push(new InviteState(this, e.Gamer));
      }

      #endregion // Initialization

      #region Update

      public override void Update(GameTime gameTime)
      {
         if (stateList.Count == 0)
         {
            audio.StopCrowd();
            audio.StopMusic();
            Game.Exit();
         }
         else
         {
            // Only the top state receives updates; states below it do not run.
            stateList[stateList.Count - 1].Update(gameTime);
            base.Update(gameTime);
         }
      }

      #endregion // Update

      #region Draw

      public override void Draw(GameTime gameTime)
      {
         if (stateList.Count > 0)
         {
            stateList[stateList.Count - 1].Draw();
            base.Draw(gameTime);
         }
      }

      #endregion // Draw

      #region State Management

      /// <summary>
      /// Clearing the stack makes the next Update stop audio and exit the game.
      /// </summary>
      public void Exit() { stateList.Clear(); }

      public void Push(BaseState newState)
      {
         stateList.Add(newState);
         stateList[stateList.Count - 1].EnterState();

      }

      /// <summary>
      /// Needs at least two states, because after removing the top it indexes the new top. The
      /// removed state is disposed before the one beneath is re-entered.
      /// </summary>
      public void Pop()
      {
         BaseState oldState = stateList[stateList.Count - 1];
         stateList.RemoveAt(stateList.Count - 1);
         oldState.Dispose();

         stateList[stateList.Count - 1].EnterState();
      }

      #endregion // State Management
   }
}
