/*
 * Draws one menu entry as a textured model and lets the entry cycle through several textures,
 * optionally with a sliding transition between the old and the new one. The constructor caches the
 * model's absolute bone transforms, installs the menu effect on every mesh part and presets its
 * eye and light parameters. Every Draw overload forwards to the eight-argument Draw, which fills
 * the per-draw effect parameters and renders each mesh. Next and Prev move currentSelection with
 * wraparound and start a slide when canSlide is set. Draw advances that slide, so the transition
 * progresses only as often as the option is drawn.
 */
using System;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    ///
    /// Represents an option on the current menu.
    ///
    public class MenuOption
    {
        private Model model;
        /// <summary>
        /// Absolute bone transforms are copied once in the constructor, so later changes to the
        /// model's bones are not picked up.
        /// </summary>
        private Matrix[]  transforms;

        public Texture2D[] texture;
        public Vector3 position;

        /// <summary>
        /// currentSelection indexes texture, and lastSelection is the texture being slid away from.
        /// offset counts slide progress from 0 toward 512 in steps of 32.
        /// </summary>
        private int currentSelection, lastSelection, offset;

        private bool slideLeft, sliding;

        public bool canSlide, isKeyed;

        // Getters and Setters.
        public Texture2D Texture
        {
            // Reads or replaces only the texture in the current slot, for example the empty slot
            // created by the model-and-position constructor.
            get
            {
                return texture[currentSelection];
            }
            set
            {
                texture[currentSelection] = value;
            }
        }

        // Default Constuctor.
        public MenuOption(Model newModel, Vector3 newPosition, IAssetInterface asset) :
            this(newModel, new Texture2D[1], newPosition, asset)
        {
        }

        // Standard Constuctor that has only one texture.
        public MenuOption(Model newModel, Texture2D newTexture, Vector3 newPosition, IAssetInterface asset) :
            this(newModel, new Texture2D[1] {newTexture}, newPosition, asset)
        {
        }

        ///
        /// Constuctor that allows a model to take in an array of textures.
        ///
        /// Model
        /// Texture2D[]
        /// Vector3
        public MenuOption(Model newModel, Texture2D[] newTextures, Vector3 newPosition, IAssetInterface asset) 
        {
            isKeyed = false;

            model = newModel;
            texture = newTextures;
            position = newPosition;

            // Sized to the bone count because Draw looks up each mesh's transform by its
            // ParentBone.Index.
            transforms = new Matrix[model.Bones.Count];

            model.CopyAbsoluteBoneTransformsTo(transforms);

            // Every mesh part is given this loaded effect, replacing whatever effect the model
            // came with. The next loop presets eye and light parameters that Draw never changes
            // afterwards.
            Effect effect = asset.LoadMenuEffect();

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = effect;
                }
            }

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect currenteffect in mesh.Effects)
                {
                    currenteffect.Parameters["EyePosition"].SetValue(new Vector3(0.0f, 10.0f, 110.0f));
                    currenteffect.Parameters["DirLight0Direction"].SetValue(new Vector3(0, -1, 1));
                    currenteffect.Parameters["DirLight0DiffuseColor"].SetValue(Vector3.One);
                }
            }
        }

        /// Default Draw Function
        ///
        /// Matrix
        /// Matrix
        /// bool
        /// bool
        public void Draw(Matrix viewMatrix, Matrix projMatrix, bool useLighting, bool selected)
        {
            // These convenience overloads fill any arguments they lack with identity rotation, the
            // stored position, false flags, alpha 1 and glow 0, then call the eight-argument Draw.
            Draw(Matrix.Identity, viewMatrix, projMatrix, position, useLighting, selected, 1.0f, 0);
        }

        /// Default Draw Function
        ///
        /// Matrix
        /// Matrix
        /// Matrix
        /// bool
        /// bool
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, bool useLighting, bool selected)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, position, useLighting, selected, 1.0f, 0);
        }

        public void Draw(Matrix viewMatrix, Matrix projMatrix, bool useLighting, float fadeAlpha)
        {
            Draw(Matrix.Identity, viewMatrix, projMatrix, position, useLighting, false, fadeAlpha, 0);
        }

        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, bool useLighting, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, position, useLighting, false, fadeAlpha, 0);
        }

        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, float fadeAlpha)
        {
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, false, false, fadeAlpha, 0);
        }

        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool selected, float glowAmount)
        {
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, false, selected, 1.0f, glowAmount);
        }

        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, drawPosition, false, false, fadeAlpha, 0);
        }

        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha)
        {
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, useLighting, selected, fadeAlpha, 0);
        }

        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, drawPosition, useLighting, selected, fadeAlpha, 0);
        }


        /// Draw Function
        ///
        /// Matrix
        /// Matrix
        /// bool
        /// bool
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha, float glowAmount)
        {
            // While the current slot holds no texture, nothing is drawn and a running slide does
            // not advance.
            if (texture[currentSelection] != null)
            {
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        // Order matters: the bone transform and rotation apply around the model's
                        // own origin before the translation moves it to drawPosition. The entry
                        // therefore turns in place rather than around the world origin.
                        Matrix worldMatrix = transforms[mesh.ParentBone.Index] * rotMatrix * Matrix.CreateTranslation(drawPosition); 

                        currentEffect.Parameters["World"].SetValue(worldMatrix);
                        currentEffect.Parameters["View"].SetValue(viewMatrix);
                        currentEffect.Parameters["Projection"].SetValue(projMatrix);
                        currentEffect.Parameters["EmissiveColor"].SetValue(glowAmount);
                        
                        // Selected entries get a black diffuse colour and unselected ones white.
                        // glowAmount reaches the shader separately, as EmissiveColor.
                        if (!selected)
                        {
                            currentEffect.Parameters["DiffuseColor"].SetValue(Vector3.One);
                        }
                        else
                        {
                            currentEffect.Parameters["DiffuseColor"].SetValue(Vector3.Zero);
                        }
                    
                        currentEffect.Parameters["Alpha"].SetValue(fadeAlpha);

                        if (isKeyed)
                        {
                            currentEffect.Parameters["UseKey"].SetValue(true);
                        }
                        else
                        {
                            currentEffect.Parameters["UseKey"].SetValue(false);
                        }

                        // Next slides with the old texture in slot 1 and Offset rising from 0
                        // toward 1. Prev puts the old texture in slot 2 with Offset falling from 1
                        // toward 0. At rest Offset is 0 with the current texture in slot 1, so
                        // either slide ends adjacent to that resting pairing.
                        if (sliding)
                        {
                            if (slideLeft)
                            {
                                currentEffect.Parameters["BasicTexture1"].SetValue(texture[lastSelection]);
                                currentEffect.Parameters["BasicTexture2"].SetValue(texture[currentSelection]);
                                // SmoothStep eases the motion: at offset 256 the value is 0.5, and
                                // at offset 128 it is 0.15625.
                                currentEffect.Parameters["Offset"].SetValue(MathHelper.SmoothStep(0f, 1f, offset / 512f));
                            }
                            else
                            {
                                currentEffect.Parameters["BasicTexture1"].SetValue(texture[currentSelection]);
                                currentEffect.Parameters["BasicTexture2"].SetValue(texture[lastSelection]);
                                currentEffect.Parameters["Offset"].SetValue(MathHelper.SmoothStep(0f, 1f, (512 - offset) / 512f));
                            }
                        }
                        else
                        {
                            currentEffect.Parameters["BasicTexture1"].SetValue(texture[currentSelection]);
                            currentEffect.Parameters["BasicTexture2"].SetValue(texture[lastSelection]);
                            currentEffect.Parameters["Offset"].SetValue(0);
                        }

                        currentEffect.CommitChanges();
                    }

                    mesh.Draw();
                }

                // Progress is counted per draw call. Offsets 0, 32 up to 480 are drawn, so a slide
                // lasts 16 draws, after which offset resets and sliding stops. Drawing an option
                // twice per frame halves the slide's length in frames.
                if (sliding)
                {
                    offset += 32;

                    if (offset >= 512)
                    {
                        offset = 0;
                        sliding = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves to the next texture and wraps past the end: with three textures, index 2 becomes
        /// 0. lastSelection keeps the old index for the slide. With canSlide false, the index
        /// changes immediately with no transition.
        /// </summary>
        public void Next()
        {
            if (texture != null)
            {
                lastSelection = currentSelection;

                if (canSlide)
                {
                    slideLeft = true;
                    sliding = true;
                    offset = 0;
                }

                currentSelection = currentSelection + 1;

                if (currentSelection >= texture.Length)
                {
                    currentSelection = 0;
                }
            }
            else
            {
                currentSelection = 0;
            }
        }

        /// <summary>
        /// Mirror of Next: index 0 wraps to the last texture (2 with three textures), and any slide
        /// runs in the opposite direction.
        /// </summary>
        public void Prev()
        {
            if (texture != null)
            {
                lastSelection = currentSelection;
                
                if (canSlide)
                {
                    slideLeft = false;
                    sliding = true;
                    offset = 0;
                }

                currentSelection = currentSelection - 1;

                if (currentSelection < 0)
                {
                    currentSelection = texture.Length - 1;
                }
            }
            else
            {
                currentSelection = 0;
            }
        }

        /// <summary>
        /// Jumps to the first texture without a slide and leaves lastSelection and any running
        /// slide untouched.
        /// </summary>
        public void First()
        {
            currentSelection = 0;
        }

        public void Last()
        {
            if (texture != null)
            {
                currentSelection = texture.Length - 1;
            }
            else
            {
                currentSelection = 0;
            }
        }

        public int Selected()
        {
            return currentSelection;
        }

        /// <summary>
        /// Sets the index directly with no slide. Values at or past the end clamp to the last
        /// texture; for example, 5 with three textures gives 2.
        /// </summary>
        public void SetSelected(int newSelection)
        {
            if (texture != null)
            {
                if (newSelection < texture.Length)
                {
                    currentSelection = newSelection;
                }
                else
                {
                    currentSelection = texture.Length - 1;
                }
            }
            else
            {
                currentSelection = 0;
            }

            // Setting lastSelection to the new index makes both texture slots passed by Draw refer
            // to the same texture until the next Next or Prev.
            lastSelection = currentSelection;
        }
    }
}
