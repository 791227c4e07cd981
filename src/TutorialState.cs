/*
 * Runs a scripted tutorial on a bingo screen: six 75-ball cards, a scoreboard with ten numbers
 * already called, and an ANY_LINE pattern, with fourteen help panels the player steps through with
 * Y. currentState indexes helpText, helpSize and Constants.TUTORIAL_POSITION together, and passing
 * the last step calls QuitGame, which resets the shared particle systems and pops the state.
 * Update handles input, runs the fire effect on one step and keeps the frame effect on the
 * selected card. Draw renders the game items with the zoomable camera and the help overlay with
 * the fixed helpView.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace BingoParty
{
	public class TutorialState : BaseState
	{
#region Class Variables
		Scoreboard board;
		/// <summary>
		/// Holds one card per CARD_POSITION slot for the card type, or a single card for BALLS_90.
		/// </summary>
		Card[] card;
		CardType type;
		/// <summary>
		/// Index into card of the selected card, wrapped by the trigger handlers.
		/// </summary>
		int currentCard;
		/// <summary>
		/// Cursor column and row on the selected card, kept in [0, cardWidth) and [0, cardHeight)
		/// by the D-pad handlers.
		/// </summary>
		int currentX, currentY;
		int cardHeight, cardWidth;
		int cardCount;
		/// <summary>
		/// 0 means no number is drawn; otherwise it is the 1-based called number.
		/// </summary>
		int lastCalled;
		/// <summary>
		/// Tutorial step from 0 to 13; it picks the help text, border size and panel position.
		/// </summary>
		int currentState;
		Random rand;
		PatternType currentPatternType;

		MenuOption calledText;
		MenuOption currentPatternText;
		MenuOption patternBorder;
		MenuOption noBingoText;
		MenuOption bingoBorder;

		MenuOption helpNext;
		MenuOption helpNextText;
		MenuOption helpNextButton;
		MenuOption helpBorder;
		MenuOption helpBorderSmall;
		MenuOption[] helpText;

		TextureModel ball;
		TextureModel patternTexture;
		Pattern currentPattern;
		/// <summary>
		/// Static, so the number textures are built by the first instance and reused by later ones,
		/// including the projection baked in then.
		/// </summary>
		static TextureModel[] textures;

		public ParticleType frameType;
		float frameSizeX, frameSizeY;

		/// <summary>
		/// True draws the large helpBorder and false the small helpBorderSmall; it has one entry
		/// per helpText panel.
		/// </summary>
		bool[] helpSize;

		/// <summary>
		/// View matrix for the help overlay, built once from the starting camera pose so zooming
		/// never moves the panels.
		/// </summary>
		Matrix helpView;
#endregion
#region Constructor/Destructor

		// ****************************************
		//  CONSTRUCTOR
		// ****************************************
		public TutorialState(StateManager newParent) : base(newParent)
		{
			// Set up camera for 3D drawing
			camera = new Camera(new Vector3(0.0f, 15.0f, 155.0f), Quaternion.CreateFromYawPitchRoll(0.0f, MathHelper.PiOver2, 0.0f), true);
			// Computed before any zoom, matching the camera's initial position and rotation.
			helpView = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());

			currentState = 0;

			helpNext = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Vector3.Zero, asset);
			helpNextText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(defaultFont, 512, 128, Constants.MENU_OPTION_SIZE, " Next", true, Constants.MENU_FONT_COLOR), Vector3.Zero, asset);
			helpNextButton = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_BUTTON_Y), Vector3.Zero, asset);
			helpBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), asset.LoadTexture(AssetManager.TEXTURE_UNLOCKABLE), Vector3.Zero, asset);
			helpBorderSmall = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Vector3.Zero, asset);
			// Fourteen panels, one per tutorial step; Button_Y_Pressed quits once the step reaches
			// this count.
			helpText = new MenuOption[14];
			helpText[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_1, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_2, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_3, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_4, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_5, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_6, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[6] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_7, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[7] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_8, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[8] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_9, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[9] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_10, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[10] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_11, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[11] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_12, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[12] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_13, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);
			helpText[13] = new MenuOption(asset.LoadModel(AssetManager.MODEL_UNLOCKABLE), text.CreateTextOutline(defaultTitleFont, 1024, 512, 2.5f, Constants.MENU_TITLE_SIZE, Text.TUTORIAL_14, true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Vector3.Zero, asset);

			helpSize = new bool[]{true, true, false, true, true, false, false, true, false, false, true, true, true, true};

			// Load the balls
			if (textures == null)
			{
				// Entry i holds number i+1, so number n is drawn with textures[n-1].
				textures = new TextureModel[91];
				for (int i = 0; i < 91; i++)
				{
					textures[i] = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_SPOT), asset.LoadSpotTexture(i+1, Color.Black));
				}
			}

			// The type is fixed to 75 balls, so the six-card branch below always runs here.
			type = CardType.BALLS_75;
			cardCount = 6;
			currentCard = 0;
			currentX = 0;
			currentY = 0;
			cardWidth = 5;
			cardHeight = 5;

			frameSizeX = 21.5f;
			frameSizeY = 21.5f;

			// Load the template for the marking animation
			bingo.LoadSettings(ParticleType.BALL, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.BALL), asset.LoadParticleTexture(ParticleType.BALL));

			// Load the Scoreboard
			board = new Scoreboard(projMatrix, type, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BOARD_75), asset.LoadTexture(AssetManager.TEXTURE_BOARD)), Constants.BOARD_POSITION, asset);

			// Load the cards
			rand = new Random();
			// One cursor and one mark are shared by every card, and the mark takes the profile's
			// ink colour.
			Cursor cursor = new Cursor(graphics.GraphicsDevice, projMatrix, new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_CURSOR), asset.LoadTexture(AssetManager.TEXTURE_CURSOR)));
			Mark mark = profile.GetCurrentMark();
			mark.color = Constants.INK_COLOR[(int)profile.GetCurrentInkColor()];
			// Ticks are reduced modulo (Int32.MaxValue - 1000), and Millisecond adds at most 999,
			// so the sum tops out at Int32.MaxValue - 2 and cannot overflow.
			int seed = (int)(DateTime.Now.Ticks % (Int32.MaxValue - 1000)) + DateTime.Now.Millisecond;
			if (type == CardType.BALLS_90)
			{
				card = new Card[1];
				// The single 90-ball card also receives cardCount.
				card[0] = new Card(graphics.GraphicsDevice, projMatrix, board, cursor, mark, 0, seed, asset, Constants.CARD_POSITION[(int)type][0], cardCount);
			}
			else
			{
				card = new Card[cardCount];
				for (int i = 0; i < card.Length; i++)
				{
					// Each card gets seed + i so the cards differ, and CARD_POSITION[type] needs
					// at least cardCount entries.
					card[i] = new Card(graphics.GraphicsDevice, projMatrix, board, cursor, mark, i, seed + i, asset, Constants.CARD_POSITION[(int)type][i]);
				}
			}

			// Load the last called ball
			ball = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_BALL), asset.LoadTexture(AssetManager.TEXTURE_BALL));

			calledText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateText(FontType.WHITE_RABBIT, 512, 128, Constants.MENU_OPTION_SIZE, "Called", true, Constants.MENU_FONT_COLOR), Constants.LAST_CALLED_TEXT_POSITION, asset);

			patternBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.PATTERN_TEXT_POSITION, asset);

			noBingoText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, "No Bingo", true, Color.Red, Color.Black, Vector2.Zero), Constants.BINGO_POSITION, asset);
			bingoBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.BINGO_POSITION, asset);

			SetPresence(GamerPresenceMode.TutorialMode);

			// Set the frame type
			frameType = frame.GetParticleType();

			// Start a new game
			NewGameHost();
		}

		

		// ****************************************
		//  ENTER STATE
		// ****************************************
		public override void EnterState()
		{

		}


		// ****************************************
		//  QUIT GAME
		// ****************************************
		public void QuitGame()
		{
			// Reset the particle systems
			fire.Reset();
			// Resets the shared particle systems before popping so their effects do not carry into
			// the next state.
			bingo.Reset();
			frame.Reset();

			// Quit the game
			parent.Pop();
		}

		// ****************************************
		//  NEW CARDS
		// ****************************************
		void NewCards()
		{
			int seed = (int)(DateTime.Now.Ticks % (Int32.MaxValue - 1000)) + DateTime.Now.Millisecond;
			for (int i = 0; i < card.Length; i++)
			{
				// Each card gets its own offset from the same clock-derived seed.
				card[i].ResetCard(seed + i);
			}
		}


		// ****************************************
		//  NEW GAME - Client
		// ****************************************
		void NewGameClient(PatternType newType, int newSeed)
		{
			for (int i = 0; i < card.Length; i++)
			{
				// Only the marks are cleared; the numbers on each card stay.
				card[i].ResetMarks();
			}
			// Cleared so Draw shows no called number until the board calls one.
			lastCalled = 0;

			currentPatternType = newType;
			currentPatternText = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512, 128, 2.0f, Constants.MENU_TITLE_SIZE, currentPatternType.String(), true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.PATTERN_TEXT_POSITION, asset);
			// The pattern, its label and its texture are rebuilt together for the new pattern
			// type.
			currentPattern = Pattern.GetPattern(type, currentPatternType);

			// create the texture for the current pattern
			patternTexture = new TextureModel(projMatrix, asset.LoadModel(AssetManager.MODEL_PATTERN), asset.LoadPattern(type, currentPatternType));

			// Start the scoreboard
			board.NewGame(newSeed);

			// Call a few times
			for (int i = 0; i < 10; i++)
			{
				// Ten numbers are called up front so the player has numbers to find and mark, and
				// lastCalled ends as the tenth.
				lastCalled = board.CallNumber();
			}
		}


		// ****************************************
		//  NEW GAME - Host
		// ****************************************
		void NewGameHost()
		{
			// The host always chooses ANY_LINE and a clock seed built the same way as in the
			// constructor.
			currentPatternType = PatternType.ANY_LINE;
			NewGameClient(currentPatternType, (int)(DateTime.Now.Ticks % (Int32.MaxValue - 1000)) + DateTime.Now.Millisecond);
		}


		// ****************************************
		//  DRAW
		// ****************************************
		public override void Draw()
		{
			// Draw the 3D items
			viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());

			// Alpha blending lets the textures' transparency show for the cards, board, ball and
			// pattern.
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

			// Set camera for the fire bursts (for the fire button).
			fire.SetCamera(viewMatrix, projMatrix);

			// Set camera for the bingo bursts (for the mark bursts).
			bingo.SetCamera(viewMatrix, projMatrix);

			// Set camera for the frame bursts (for the frame drawing).
			frame.SetCamera(viewMatrix, projMatrix);

			// Draw the cards first
			for (int i = 0; i < card.Length; i++)
			{
				// Every card receives the same selected-card index, cursor and pattern.
				card[i].Draw(viewMatrix, projMatrix, currentCard, currentX, currentY, currentPattern);
			}

			// Draw the Scoreboard
			board.Draw(viewMatrix, projMatrix);

			ball.Draw(ref viewMatrix, Constants.LAST_CALLED_BALL, 1.0f);
			// The texture index is one less than the number: a last call of 17 draws textures[16].
			if (lastCalled != 0)
				textures[lastCalled - 1].Draw(ref viewMatrix, Constants.LAST_CALLED_POSITION, 1.0f);

			// patternTexture and currentPatternText are set together in NewGameClient, so one
			// check guards both.
			if (patternTexture != null)
			{
				patternTexture.Draw(ref viewMatrix, Constants.PATTERN_TEXTURE_POSITION, 1.0f);
				patternBorder.Draw(viewMatrix, projMatrix, false, 1.0f);
				currentPatternText.Draw(viewMatrix, projMatrix, false, 1.0f);
			}

			// Draw the 2D Items
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;

			// Begin 3D Blend
			frame.Draw();
			// The particle systems draw in order frame, bingo, fire, with blending off.
			bingo.Draw();
			fire.Draw();

			// End 3D Blend

			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
			// Blending is restored for the help overlay.
			graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
			graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
			// The help overlay uses helpView, not viewMatrix, so it stays in place while the
			// camera zooms.
			if (helpSize[currentState])
				helpBorder.Draw(helpView, projMatrix, Constants.TUTORIAL_POSITION[currentState], 1.0f);
			else
				helpBorderSmall.Draw(helpView, projMatrix, Constants.TUTORIAL_POSITION[currentState], 1.0f);
			helpText[currentState].Draw(helpView, projMatrix, Constants.TUTORIAL_POSITION[currentState], 1.0f);
			// The three Next pieces share one position and layer as background, button icon, then
			// label.
			helpNext.Draw(helpView, projMatrix, Constants.TUTORIAL_NEXT_POSITION, 1.0f);
			helpNextButton.Draw(helpView, projMatrix, Constants.TUTORIAL_NEXT_POSITION, 1.0f);
			helpNextText.Draw(helpView, projMatrix, Constants.TUTORIAL_NEXT_POSITION, 1.0f);

			// Blending is turned off again after the overlay.
			graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
		}

		// ****************************************
		//  UPDATE
		// ****************************************
		public override void Update(GameTime gameTime)
		{
			// Input runs first so a step or card change is used by the effects below in the same
			// frame.
			HandleInput(gameTime);

			// The fire effect runs only on step 11, the twelfth panel.
			if (currentState == 11)
				fire.UpdateFire(8, Constants.FIRE_BALL_POSITION);

			// See if we need to update the frame effect
			switch (frameType)
			{
				case ParticleType.GLOW:
					// The glow follows the selected card's position, so changing cards moves it.
					frame.UpdateGlow(2, 2, card[currentCard].position, frameSizeX, frameSizeY); // Update the position of the burst effect - The effect will take care of picking the color on its own
					break;
				case ParticleType.CHASE:
					frame.UpdateFrame(1, 1, card[currentCard].position, frameSizeX, frameSizeY);
					break;
				// Any other frame type gets no per-frame update here.
				default:
					break;	// Nothing to be done, probably hasn't been set yet in this state
			}
		}

		// ****************************************
		//  BUTTON A - Mark Card
		// ****************************************
		public override void Button_A_Pressed()
		{
			// Mark number
			audio.PlaySound("mark");
			// Marks the spot under the cursor on the selected card.
			card[currentCard].MarkSpot(currentCard, currentX, currentY);
		}


		// ****************************************
		//  BUTTON BACK - Quit
		// ****************************************
		public override void Button_Back_Pressed()
		{
			// Quit the game
			QuitGame();
		}


		// ****************************************
		//  BUTTON Y - Next Tutorial Step
		// ****************************************
		public override void Button_Y_Pressed()
		{
			audio.PlaySound("select");
			currentState++;
			// The step counter passes 13 on the fourteenth press, so Y on the last panel ends the
			// tutorial.
			if (currentState >= 14)
				QuitGame();
		}


		// ****************************************
		//  BUTTON X
		// ****************************************
		public override void Button_X_Pressed()
		{
		}


		// ****************************************
		//  BUTTON B
		// ****************************************
		public override void Button_B_Pressed()
		{
		}

		// ****************************************
		//  BUTTON START
		// ****************************************
		public override void Button_Start_Pressed()
		{
		}


		// ****************************************
		//  LEFT TRIGGER - Shift Card Left
		// ****************************************
		public override void Button_Left_Trigger_Pressed()
		{
			currentCard--;
			// Wraps from the first card to the last: with six cards, 0 goes to 5.
			if (currentCard < 0)
				currentCard = card.Length - 1;

			// The slide sound and frame reset apply only when there is more than one card.
			if (cardCount != 1)
			{
				audio.PlaySound("menuSlide");
				frame.Reset();	// Reset the frame because we're changing cards
			}
		}


		// ****************************************
		//  RIGHT TRIGGER - Shift Card Right
		// ****************************************
		public override void Button_Right_Trigger_Pressed()
		{
			currentCard++;
			// Wraps from the last card back to the first: with six cards, 5 goes to 0.
			if (currentCard >= card.Length)
				currentCard = 0;

			if (cardCount != 1)
			{
				audio.PlaySound("menuSlide");
				frame.Reset();	// Reset the frame because we're changing cards
			}
		}


		// ****************************************
		//  LEFT BUMPER - Zoom In
		// ****************************************
		public override void Button_Left_Bumper_Pressed()
		{
			// Zoom changes only the camera behind viewMatrix; the help overlay keeps its helpView.
			camera.moveIn(5.0f);
		}


		// ****************************************
		//  RIGHT BUMPER - Zoom Out
		// ****************************************
		public override void Button_Right_Bumper_Pressed()
		{
			camera.moveOut(5.0f);
		}


		// ****************************************
		//  RIGHT STICK - Reset Camera
		// ****************************************
		public override void Button_Right_Stick_Pressed()
		{
			// Returns the game camera to its starting pose.
			camera.reset();
		}

		
		// ****************************************
		//  DOWN BUTTON - Move Cursor Down
		// ****************************************
		public override void Button_Down_Pressed()
		{
			currentY++;
			// Rows wrap: with cardHeight 5, row 4 moves down to row 0.
			if (currentY >= cardHeight)
				currentY = 0;
		}


		// ****************************************
		//  UP BUTTON - Move Cursor Up
		// ****************************************
		public override void Button_Up_Pressed()
		{
			currentY--;
			// Moving up from row 0 wraps to row cardHeight - 1, which is 4 here.
			if (currentY < 0)
				currentY = cardHeight - 1;
		}


		// ****************************************
		//  LEFT BUTTON - Move Cursor Left
		// ****************************************
		public override void Button_Left_Pressed()
		{
			currentX--;
			// Moving left from column 0 wraps to column cardWidth - 1, which is 4 here.
			if (currentX < 0)
				currentX = cardWidth - 1;
		}


		// ****************************************
		//  RIGHT BUTTON - Move Cursor Right
		// ****************************************
		public override void Button_Right_Pressed()
		{
			currentX++;
			// Moving right from the last column wraps to column 0.
			if (currentX >= cardWidth)
				currentX = 0;
		}
#endregion
	}
}
