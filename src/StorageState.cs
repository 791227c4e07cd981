/*
 * Picks a storage device and loads or creates the signed-in gamer's save profile before the main
 * menu. Update drives a chain of Guide dialogs one at a time. It starts either a guest refusal box
 * or the device selector. The async callbacks only set flags, newProfile and savePrompt, which
 * later Update calls turn into the next message box once no Guide screen is visible. Each answer
 * ends in Button_A_Pressed to continue or Button_B_Pressed to back out, and StateChange replaces
 * this state with the main menu.
 */
using System;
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
   public class StorageState : BaseMenuState
   {
      #region Fields

      protected SignedInGamer gamer;
      /// <summary>
      /// True until the first dialog is opened; it keeps Update from starting the device selector a
      /// second time.
      /// </summary>
      protected bool load;
      /// <summary>
      /// Set by a callback and consumed by Update, which shows the matching message box and clears
      /// the flag.
      /// </summary>
      protected bool newProfile;
      protected bool savePrompt;
      /// <summary>
      /// Null until the selector returns. It is kept so ProfileSelection can create a profile on
      /// the chosen device.
      /// </summary>
      protected StorageDevice device;

      #endregion // Fields

      #region Initialization

      public StorageState(StateManager newParent, SignedInGamer newGamer)
         : base(newParent)
      {
         device = null;

         currentMenu = -1;

         gamer = newGamer;

         newProfile = false;
         load = true;
         savePrompt = false;

         showCancel = false;
         showLogo = false;
         showSidebar = false;
         showShadows = false;

         // Set presence
         SetPresence(GamerPresenceMode.ConfiguringSettings);
      }

      protected override void CreateMenu()
      {
         // No title and no options, because the screen consists only of Guide dialogs.
         menuTitle = null;
         menuOption = new MenuOption[0];
      }

      #endregion // Initialization

      #region BeginShowStorageDeviceSelector Callback

      /// <summary>
      /// Runs when the device selector closes. A connected device with an existing profile
      /// continues at once. A connected device without one leads to the create-profile question. No
      /// device, or a disconnected one, leads to the no-storage prompt.
      /// </summary>
      protected void DeviceSelected(IAsyncResult result)
      {
         device = Guide.EndShowStorageDeviceSelector(result);

         if (device != null && device.IsConnected)
         {
            if (profile.LoadProfile(gamer, device))
            {
               // Go to the Main Menu
               Button_A_Pressed();
            }
            else
            {
               // Ask about creating a new Save file
               newProfile = true;
            }
         }
         else
         {
            savePrompt = true;
         }
      }

      #endregion BeginShowStorageDeviceSelector Callback

      #region BeginShowMessageBox Callbacks

      protected void ProfileSelection(IAsyncResult result)
      {
         int? response = Guide.EndShowMessageBox(result);

         // Buttons are 0 for create, 1 for continue without saving and 2 for cancel. A null
         // result, when the box is closed without a choice, is treated as cancel.
         if (!response.HasValue || response == 2)
         {
            Button_B_Pressed();
            return;
         }

         if (response == 0)
         {
            if (profile.NewProfile(gamer, device))
            {
               Button_A_Pressed();
            }
            else
            {
               // Creating the profile failed, so the flow falls back to the no-storage prompt.
               savePrompt = true;
            }
         }
         else if (response == 1)
         {
            // Start the game without profile
            profile.LoadProfile(gamer, null);
            Button_A_Pressed();
         }
      }

      protected void SaveSelection(IAsyncResult result)
      {
         int? response = Guide.EndShowMessageBox(result);

         // Buttons are 0 for Yes and 1 for No. No, or a box closed without a choice, backs out.
         if (!response.HasValue || response == 1)
         {
            Button_B_Pressed();
            return;
         }

         if (response == 0)
         {
            // Start the game without profile
            profile.LoadProfile(gamer, null);
            Button_A_Pressed();
         }
      }

      protected void GuestAbort(IAsyncResult result)
      {
         // The box has a single button, so the answer is ignored and the screen always backs out.
         Guide.EndShowMessageBox(result);
         Button_B_Pressed();
      }

      #endregion // BeginShowMessageBox Callbacks

      #region Update

      public override void Update(GameTime gameTime)
      {
         // Base update first to update using keyboard
         base.Update(gameTime);

         try
         {
            // Runs once, because load is cleared before either Guide call so later frames do not
            // open another dialog.
            if (load)
            {
               // Guest gamers get an alert whose callback backs out, and they never reach the
               // device selector.
               if (gamer.IsGuest && !Guide.IsVisible)
               {
                  load = false;

                  Guide.BeginShowMessageBox(gamer.PlayerIndex,
                                            "Cannot Play As Guest",
                                            "Guest accounts cannot be used to play Bingo Party. Please sign in with a regular Silver or Gold account.",
                                            new string[1] { "Ok" },
                                            0,
                                            MessageBoxIcon.Alert,
                                            new AsyncCallback(GuestAbort), null);
               }
               else if (!Guide.IsVisible)
               {
                  load = false;

                  Guide.BeginShowStorageDeviceSelector(gamer.PlayerIndex,
                                                       new AsyncCallback(DeviceSelected), null);
               }
            }

            // Checked every frame. The box waits until no other Guide screen is visible, and its
            // default button index 1 is No.
            if (savePrompt && !Guide.IsVisible)
            {
               savePrompt = false;

               Guide.BeginShowMessageBox(gamer.PlayerIndex,
                                         "No Storage Device",
                                         "No storage device was selected or the device has been removed. Would you like to continue without saving?",
                                         new string[2] { "Yes", "No" },
                                         1,
                                         MessageBoxIcon.Alert,
                                         new AsyncCallback(SaveSelection), null);
            }

            // Default button 0 is "Create new save file".
            if (newProfile && !Guide.IsVisible)
            {
               newProfile = false;

               Guide.BeginShowMessageBox(gamer.PlayerIndex,
                                         "No Save File Found",
                                         "No Bingo Party save file was found for this profile. Would you like to create a new save file?",
                                         new string[3] { "Create new save file",
                                                         "Continue without saving",
                                                         "Cancel"
                                                       },
                                                       0,
                                         MessageBoxIcon.Alert,
                                         new AsyncCallback(ProfileSelection), null);
            }
         }
         catch (Exception)
         {
         }
      }

      #endregion // Update

      #region Input Handling

      /// <summary>
      /// Empty override: this state reacts only through its dialogs, not to direct input.
      /// </summary>
      public override void HandleInput(GameTime gameTime)
      {
      }

      #endregion // Input Handling

      #region StateChange

      protected override void StateChange()
      {
         // Pop re-enters the state below before MainMenuState is pushed, so this state is replaced
         // by the menu rather than left under it.
         parent.Pop();

         parent.Push(new MainMenuState(parent));
      }

      #endregion // StateChange
   }
}
