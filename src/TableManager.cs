/*
 * Draws the current table backdrop as one sprite each frame. Initialize finds the graphics and
 * asset services and loads the stained glass table. LoadTable swaps in another table texture, and
 * the next Draw uses it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BingoParty
{
    public class TableManager : Microsoft.Xna.Framework.DrawableGameComponent, ITableInterface
    {
        #region vars
        /// <summary>
        /// This source rectangle is taken from the top-left of the table texture and drawn unscaled
        /// at the screen origin. On a screen larger than 1920x1080, the uncovered area shows the
        /// clear color from Game1.Draw.
        /// </summary>
        private static Rectangle frame = new Rectangle(0, 0, 1920, 1080);

        Texture2D currentTable;

        IGraphicsDeviceService graphics;
        IAssetInterface asset;
        SpriteBatch spriteBatch;
        #endregion

        public TableManager(Game game) : base(game)
        {
        }

        public override void Initialize()
        {
            //Grab services that we need
            graphics = (IGraphicsDeviceService)Game.Services.GetService(typeof(IGraphicsDeviceService));
            // Needs the asset service to be registered already, because LoadTable below calls it
            // during Initialize.
            asset = (IAssetInterface)Game.Services.GetService(typeof(IAssetInterface));

            //initialize spritebatch and textures
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            LoadTable(Table.STAINED_GLASS);

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();

            spriteBatch.Draw(currentTable, Vector2.Zero, frame, Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }

        public void LoadTable(Table table)
        {
            currentTable = asset.LoadTableTexture(table);
        }
    }
}
