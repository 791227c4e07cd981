/*
 * Draws a model with one texture, unlit, at a given position. Bone transforms and projection are
 * fixed at construction. Each Draw sets world, view, alpha, tint and texture on every mesh effect.
 * The shorter Draw overload uses a white tint.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BingoParty
{
	public class TextureModel
	{
		private Model model;
		private Matrix[] transforms;

		public Texture2D texture;
		
		public TextureModel(Matrix projMatrix, Model newModel, Texture2D newTexture)
		{
			this.model = newModel;
			this.texture = newTexture;
			this.transforms = new Matrix[model.Bones.Count];
			model.CopyAbsoluteBoneTransformsTo(transforms);

			foreach (ModelMesh mesh in model.Meshes)
			{
				// Every mesh effect must be a BasicEffect, or this cast throws.
				foreach (BasicEffect effect in mesh.Effects)
				{
					effect.LightingEnabled = false;
					effect.TextureEnabled = true;
					effect.Projection = projMatrix;
				}
			}
		}

		public void Draw(ref Matrix viewMatrix, Vector3 position, float fadeAlpha)
		{
			Draw(ref viewMatrix, position, Vector3.One, fadeAlpha);
		}

		public void Draw(ref Matrix viewMatrix, Vector3 position, Vector3 color, float fadeAlpha)
		{
			// A null texture makes Draw a no-op.
			if (texture == null)
			{
				return;
			}

			foreach (ModelMesh mesh in this.model.Meshes)
			{
				foreach (BasicEffect effect in mesh.Effects)
				{
					// Only a translation is applied, so the mesh keeps its modelled orientation
					// and scale.
					effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(position);
					effect.View = viewMatrix;
					effect.Alpha = fadeAlpha;
					effect.DiffuseColor = color;
					effect.Texture = texture;
				}

				mesh.Draw();
			}
		}
	}
}
