/*
 * An options menu run as a sub-state of a GameState, with sliding rows for mark, ink color, table
 * background and card frame and a fifth "Save & Exit" row. EnterState records the table in use and
 * rebuilds each slider from the profile's unlocked items; sliding the table row loads that table
 * at once as a preview, and B reloads the recorded table. Saving writes the four slider positions
 * to the profile as enum values, then hands the mark and frame to the parent GameState. PopMenu
 * gives control back to the parent's pause menu if that menu is flagged active, otherwise to the
 * parent.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
	public class OptionSubstate : BaseMenuState
    {
       	/// <summary>
       	/// Unlocked marks indexed by the mark slider; Draw reads it, so ResetOptions must have run
       	/// first, which EnterState ensures.
       	/// </summary>
       	private List<Mark> marks;
		
		/// <summary>
		/// Table in use when the menu was entered, reloaded by B to undo a preview.
		/// </summary>
		private Table currentTable;
		
		private GameState parentState;
		
		/// <summary>
		/// True from EnterState until StateChange or PopMenu clears it.
		/// </summary>
		public bool isActive;
		
		public OptionSubstate(StateManager newParent, GameState newParentState)
			: base(newParent)
		{
			isActive = false;
			
			parentState = newParentState;
			
			SetPresence(GamerPresenceMode.ConfiguringSettings);
			// EnterState reads this again, so the value reflects the latest entry.
			currentTable = profile.GetCurrentTable();
		}

		protected override void CreateMenu()
		{
            // Title
			menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                text.CreateTextOutline(defaultTitleFont, 
                                        512, 128,
                                        2.5f,
                                        Constants.MENU_TITLE_SIZE, "Options", true, 
                                        Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                Constants.MENU_TITLE_POSITION, asset);

            // Sidebar
            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), 
				new Texture2D[] {
					text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_MARK, true, Constants.MENU_FONT_COLOR), 
					text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_COLOR, true, Constants.MENU_FONT_COLOR), 
					text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_TABLE, true, Constants.MENU_FONT_COLOR), 
					text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_FRAME, true, Constants.MENU_FONT_COLOR),
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_SAVE, true, Constants.MENU_FONT_COLOR) 
				},
				Constants.OPTION_SIDEBAR_TEXT_POSITION, asset);

			// Rows 0 to 3 get their label textures in ResetOptions, since the unlocked lists can
			// change between visits; only the save row has fixed text.
			menuOption = new MenuOption[5];
			
			// Create a MenuOption for each menu entry
			menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[0], asset);
			menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[1], asset);
			menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[2], asset);
			menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Constants.MENU_POSITION[3], asset);
			menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
				text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Save & Exit", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[4], asset);
			menuOption[0].canSlide = true;
			menuOption[1].canSlide = true;
			menuOption[2].canSlide = true;
			menuOption[3].canSlide = true;
		}

		public void ResetOptions()
        {
			// Setup mark selection.
			marks = profile.GetUnlockedMarks();

			// One label per unlocked mark; an empty list gives an empty slider.
			Texture2D[] markStrings = new Texture2D[marks.Count];
			for (int i = 0; i < markStrings.Length; i++)
			{
                // Each label names MarkType value i, so a slider position is also the MarkType
                // later passed to SetCurrentMark.
                markStrings[i] = text.CreateText(defaultFont, 
												512, 128, 
												Constants.MENU_OPTION_SIZE, "< " + ((MarkType)i).String() + " >", true, Constants.MENU_FONT_COLOR);
			}
			menuOption[0].texture = markStrings;
			// The enum value is used as a slider position, so a current value of 2 selects the
			// third label; this needs the unlocked list to run from the first value with none
			// skipped.
			menuOption[0].SetSelected((int)profile.GetCurrentMark().type);

			// Setup ink color selection.
			List<InkColor> inkColors = profile.GetUnlockedInkColors();

			Texture2D[] colorStrings = new Texture2D[inkColors.Count];
			for (int i = 0; i < colorStrings.Length; i++)
			{
				colorStrings[i] = text.CreateText(defaultFont, 
												512, 128, 
												Constants.MENU_OPTION_SIZE, "< " + inkColors[i].String() + " >", true, Constants.MENU_FONT_COLOR);
			}
			menuOption[1].texture = colorStrings;
			menuOption[1].SetSelected((int)profile.GetCurrentInkColor());

			// Setup table selection.
			List<Table> tables = profile.GetUnlockedTables();
			
			Texture2D[] tableStrings = new Texture2D[tables.Count];
			for (int i = 0; i < tableStrings.Length; i++)
			{
				tableStrings[i] = text.CreateText(defaultFont, 
												512, 128, 
												Constants.MENU_OPTION_SIZE, "< " + tables[i].String() + " >", true, Constants.MENU_FONT_COLOR);
			}
			menuOption[2].texture = tableStrings;
			menuOption[2].SetSelected((int)profile.GetCurrentTable());
			
			// Setup frame selection.
			List<ParticleType> frames = profile.GetUnlockedFrames();
			
			Texture2D[] particleStrings = new Texture2D[frames.Count];
			for (int i = 0; i < particleStrings.Length; i++)
			{
				particleStrings[i] = text.CreateText(defaultFont, 
												512, 128, 
												Constants.MENU_OPTION_SIZE, "< " + frames[i].String() + " >", true, Constants.MENU_FONT_COLOR);
			}
			menuOption[3].texture = particleStrings;
			menuOption[3].SetSelected((int)profile.GetCurrentFrame());
        }
		
		public override void Draw()
		{
			base.Draw();

			// Standard alpha blending so the mark preview's transparent parts show what lies
			// behind it.
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

			// Draw mark type
			marks[menuOption[0].Selected()].color = Constants.INK_COLOR[menuOption[1].Selected()];
			marks[menuOption[0].Selected()].Draw(viewMatrix, Constants.MARK_PREVIEW_POSITION);
			
			// Turned off again so later drawing is not blended.
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
		}
		
		protected override void StateChange()
		{
			isActive = false;
		}

		public override void EnterState()
		{
			base.EnterState();

			// Recorded before ResetOptions so B can restore the table in use before any preview.
			currentTable = profile.GetCurrentTable();
			isActive = true;
            ResetOptions();
		}

		public override void Button_B_Pressed()
		{
			// Undoes any table preview before the base class handles B.
			table.LoadTable(currentTable);
			
			base.Button_B_Pressed();
		}

		public override void Button_Left_Pressed()
		{
			// The base call moves the slider first, so Selected() below returns the new table.
			base.Button_Left_Pressed();

			if (currentMenu == 2)
			{
				table.LoadTable((Table)menuOption[2].Selected());
			}
		}

		public override void Button_Right_Pressed()
		{
			base.Button_Right_Pressed();

			// Only the table row previews live; other rows change nothing until saved.
			if (currentMenu == 2)
			{
				table.LoadTable((Table)menuOption[2].Selected());
			}
		}

		public override void Button_A_Pressed()
		{
			if (currentMenu == 4)
			{
				// Loads the chosen table, so it stays on screen after leaving.
				table.LoadTable((Table)menuOption[2].Selected());

				// Each slider position is cast straight to its enum, e.g. ink slider index 3
				// becomes (InkColor)3.
				profile.SetCurrentMark((MarkType)menuOption[0].Selected());
				profile.SetCurrentInkColor((InkColor)menuOption[1].Selected());
				profile.SetCurrentTable((Table)menuOption[2].Selected());
				profile.SetCurrentFrame((ParticleType)menuOption[3].Selected());
				if (profile.SaveProfile())
				{
					// The base A handling runs only when the save succeeds; on failure the menu
					// stays open with the error box.
					base.Button_A_Pressed();
				}
			    else
				{
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            Guide.BeginShowMessageBox("Error", "Could not save profile. The storage device may have been removed.", new[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                        }
                        catch
                        {
                        }
                    }
                }
				
				// Runs whether or not the save worked, so the game shows the new mark and frame
				// even when they were not stored.
				parentState.UpdateMark(profile.GetCurrentMark());
				parentState.frameType = (ParticleType)menuOption[3].Selected();
			}
			else
			{
				// On any other row, A does what the base class does for the right trigger.
				base.Button_Right_Trigger_Pressed();
			}
		}
		
		public override void PopMenu()
		{
			isActive = false;
			
			// The pause menu's flag decides which state is re-entered through its EnterState.
			if (parentState.pauseMenu.isActive)
			{
				parentState.pauseMenu.EnterState();
			}
			else
			{
				parentState.EnterState();
			}
		}
    }
}
