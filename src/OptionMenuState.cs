/*
 * Options menu where the player slides through unlocked marks, ink colors, tables and frames,
 * previews the result, and saves the choices to the profile. CreateMenu turns each unlocked list
 * from the profile into a row of "< label >" textures and preselects the profile's current value.
 * The left and right handlers reload the table live while the table row is focused, and Draw
 * paints the selected mark in the selected ink. The fifth option writes all four selections back
 * to the profile and saves it, while the table in use on entry is remembered so backing out can
 * restore it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class OptionMenuState : BaseMenuState
    {
        /// <summary>
        /// Unlocked marks from the profile, filled in CreateMenu and indexed by the mark row's
        /// selection in Draw.
        /// </summary>
        private List<Mark> marks;
        /// <summary>
        /// Table active when the menu opened; Button_B_Pressed reloads it to undo any live table
        /// preview.
        /// </summary>
        private Table currentTable;

        public OptionMenuState(StateManager newParent)
            : base(newParent)
        {
            SetPresence(GamerPresenceMode.ConfiguringSettings);
            currentTable = profile.GetCurrentTable();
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
                    "Options", 
                    true, 
                    Constants.TITLE_FONT_COLOR, 
                    Color.Black, 
                    Vector2.Zero),
                Constants.MENU_TITLE_POSITION, asset);

            menuSidebar = new MenuOption(asset.LoadModel(AssetManager.MODEL_SIDEBAR), new Texture2D[] { 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_MARK, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_COLOR, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_TABLE, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_FRAME, true, Constants.MENU_FONT_COLOR), 
                    text.CreateText(defaultFont, 768, 768, Constants.MENU_SIDEBAR_FONT_SIZE, Text.OPTION_SAVE, true, Constants.MENU_FONT_COLOR) }, 
                Constants.OPTION_SIDEBAR_TEXT_POSITION, asset);
            
            menuOption = new MenuOption[5];
            // Slider selections are positions in these unlocked lists, yet they are preselected
            // and saved through plain enum casts, so position x is treated as enum value x
            // throughout.
            marks = profile.GetUnlockedMarks();

            //need to create texture for each item
            Texture2D[] markStrings = new Texture2D[marks.Count];
            for (int x = 0; x < markStrings.Length; x++)
            {
                // The label text comes from casting the position x to MarkType, not from marks[x],
                // so it names the mark type whose value is x.
                markStrings[x] = text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< " + ((MarkType)x).String() + " >", true, Constants.MENU_FONT_COLOR);
            }

            //set menu texture and slidable
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), markStrings, Constants.MENU_POSITION[0], asset);
            // The row is marked slidable and starts on the profile's current mark, using the enum
            // value directly as the position.
            menuOption[0].canSlide = true;
            menuOption[0].SetSelected((int)profile.GetCurrentMark().type);

            List<InkColor> colors = profile.GetUnlockedInkColors();
            Texture2D[] colorStrings = new Texture2D[colors.Count];
            for (int x = 0; x < colorStrings.Length; x++)
            {
                colorStrings[x] = text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< " + colors[x].String() + " >", true, Constants.MENU_FONT_COLOR);
            }

            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), colorStrings, Constants.MENU_POSITION[1], asset);
            menuOption[1].canSlide = true;
            menuOption[1].SetSelected((int)profile.GetCurrentInkColor());

            List<Table> tables = profile.GetUnlockedTables();
            Texture2D[] tableStrings = new Texture2D[tables.Count];
            for (int x = 0; x < tableStrings.Length; x++)
            {
                tableStrings[x] = text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< " + tables[x].String() + " >", true, Constants.MENU_FONT_COLOR);
            }

            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), tableStrings, Constants.MENU_POSITION[2], asset);
            menuOption[2].canSlide = true;
            menuOption[2].SetSelected((int)profile.GetCurrentTable());

            List<ParticleType> frames = profile.GetUnlockedFrames();
            Texture2D[] particleStrings = new Texture2D[frames.Count];
            for (int x = 0; x < particleStrings.Length; x++)
            {
                particleStrings[x] = text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "< " + frames[x].String() + " >", true, Constants.MENU_FONT_COLOR);
            }

            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), particleStrings, Constants.MENU_POSITION[3], asset);
            menuOption[3].canSlide = true;
            menuOption[3].SetSelected((int)profile.GetCurrentFrame());

            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, "Save & Exit", true, Constants.MENU_FONT_COLOR), Constants.MENU_POSITION[4], asset);
        }

        public override void Draw()
        {
            base.Draw();

            //render mark preview
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            // The mark's color is overwritten every frame from Constants.INK_COLOR at the ink
            // row's position, so the preview follows the ink slider immediately.
            marks[menuOption[0].Selected()].color = Constants.INK_COLOR[menuOption[1].Selected()];
            marks[menuOption[0].Selected()].Draw(viewMatrix, Constants.MARK_PREVIEW_POSITION);
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        protected override void StateChange()
        {
            //exit option menu
            parent.Pop();
        }

        public override void Button_B_Pressed()
        {
            //reset preview to original state if quitting
            table.LoadTable(currentTable);
            base.Button_B_Pressed();
        }

        public override void Button_Left_Pressed()
        {
            base.Button_Left_Pressed();
            // After the base moves the selection, a change on the table row is applied at once so
            // the loaded table follows the slider.
            if (currentMenu == 2)
            {
                table.LoadTable((Table)menuOption[2].Selected());
            }
        }

        public override void Button_Right_Pressed()
        {
            base.Button_Right_Pressed();
            if (currentMenu == 2)
            {
                table.LoadTable((Table)menuOption[2].Selected());
            }
        }

        public override void Button_A_Pressed()
        {
            if (currentMenu == 4) //save options and exit
            {
                // Loads the selected table so the table shown matches the one being saved.
                table.LoadTable((Table)menuOption[2].Selected());

                //save selected options and exit
                profile.SetCurrentMark((MarkType)menuOption[0].Selected());
                profile.SetCurrentInkColor((InkColor)menuOption[1].Selected());
                profile.SetCurrentTable((Table)menuOption[2].Selected());
                profile.SetCurrentFrame((ParticleType)menuOption[3].Selected());

                //silently save profile, exit options menu
                if (profile.SaveProfile())
                {
                    base.Button_A_Pressed();
                }
                else
                {
                    //show error message
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            Guide.BeginShowMessageBox("Error", "Could not save profile. The storage device may have been removed.", new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);
                        }
                        catch { }
                    }
                }
            }
            else //go to next menu
            {
                // On rows 0 to 3, A only moves focus through the right trigger handler and does
                // not save.
                base.Button_Right_Trigger_Pressed();
            }
        }
    }
}
