/*
 * Runs a four-state game loop: a level picker, a difficulty screen, play of a loaded level, and a
 * timed exit screen that returns to the picker. Update reads the keyboard once per frame through
 * HandleInput, then tests the states with separate ifs rather than else-ifs, so a state entered in
 * one block is handled by the next block in the same frame. Draw renders only the current state
 * and keeps a per-second frame count. LoadNextLevel must have built the shared level field before
 * the intro screen runs, because Update and Draw both read it there.
 */
#region Using Statements
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace TheAdventuresOfSugarPup
{
    public class TheAdventuresOfSugarPupGame : Microsoft.Xna.Framework.Game
    {
        #region const
        /// <summary>
        /// Values held in intState; Update moves them 1 to 2 to 3 to 4 and back to 1, and Escape
        /// can jump from 3 back to 1.
        /// </summary>
        const int STATE_LEVEL_START = 1;
        const int STATE_LEVEL_INTRO_SCREEN = 2;
        const int STATE_LEVEL_GAME = 3;
        const int STATE_LEVEL_EXIT_SCREEN = 4;
        #endregion

        #region class fields / properties
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Level level;
        int intState;
        PickALevel objPickALevel;
        KeyboardState keyboardState;

        /// <summary>
        /// -1 means nothing chosen yet; LoadContent overwrites it from the clock, and the picker's
        /// selection overwrites it again before any level loads.
        /// </summary>
        int levelIndex = -1;  // current playing level
        /// <summary>
        /// Latch so one Escape press acts only once; HandleInput clears it only after the key is
        /// released.
        /// </summary>
        bool EscapeButtonIsPressed = false;
        /// <summary>
        /// Set while Space is held on the intro screen; play begins on the frame the key is
        /// released, not the frame it is pressed.
        /// </summary>
        bool SpaceBarHasBeenPressed = false;

        Texture2D gameBackground;
        Texture2D gameBackgroundGoalMet;
        Texture2D LevelStartBackground;
        Texture2D LevelEndBackground;
        Texture2D Arrow;

        /// <summary>
        /// Flipped on every level load, so consecutive levels alternate between the A and B
        /// goal-met backgrounds.
        /// </summary>
        bool GoalMetImagePointer = false;

        SpriteFont hudFont;
        SpriteFont hudFont2;

        /// <summary>
        /// Draw counts frames in FPS while the clock's second equals intSecond, then moves the
        /// count into LastFPS when the second changes.
        /// </summary>
        int intSecond = 0;
        int FPS = 0;
        double LastFPS = 0;

        /// <summary>
        /// Set five seconds after a level is done; the exit screen stays until the clock passes it.
        /// </summary>
        DateTime PauseTime;

        /// <summary>
        /// Chosen with Up and Down on the intro screen and kept between levels, so the last choice
        /// is preselected next time.
        /// </summary>
        bool blnEasyLevel = true;


		/// <summary>
		/// Stays null if loading fails; Update catches the resulting failure when playing it.
		/// </summary>
		SoundEffect VictorySound;
        #endregion

        public TheAdventuresOfSugarPupGame()
        {
            // The graphics manager has to be created in the constructor, before Initialize applies
            // the 800 by 600 size.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            intState = STATE_LEVEL_START;
        }

        protected override void Initialize()
        {
            // Set the window's dimensions
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            graphics.ApplyChanges();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Maps the current second to an index: 0 to 12 gives 0, 13 to 24 gives 1, and 49 to 59
            // gives 4; at second 30 the result is 2.
            if (DateTime.Now.Second <= 12)
                levelIndex = 0;
            else if (DateTime.Now.Second <= 24)
                levelIndex = 1;
            else if (DateTime.Now.Second <= 36)
                levelIndex = 2;
            else if (DateTime.Now.Second <= 48)
                levelIndex = 3;
            else
                levelIndex = 4;
			

			
            objPickALevel = new PickALevel(Services);

            gameBackground = Content.Load<Texture2D>("Backgrounds/Level");
            LevelStartBackground = Content.Load<Texture2D>("Backgrounds/levelstart");
            LevelEndBackground = Content.Load<Texture2D>("Backgrounds/levelend");
            Arrow = Content.Load<Texture2D>("Sprites/Arrow");
            hudFont = Content.Load<SpriteFont>("Fonts/SpriteFont1");
            hudFont2 = Content.Load<SpriteFont>("Fonts/SpriteFont2");

            //try to load sounds, but if an exception occurs, don't load sounds.  This allows for simple and easy setup on non-windows operating systems
            try
            {
                VictorySound = Content.Load<SoundEffect>("Sounds/victory_fanfare");
            }
            catch
            {
                    
            }
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            // Check for exit.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                Exit();

            HandleInput();

            if (intState == STATE_LEVEL_START)
            {
                objPickALevel.Update(keyboardState);

                // 99 is read as no selection yet; any other value becomes levelIndex and is loaded
                // before the intro block runs in this frame.
                if (! (objPickALevel.SelectedLevel == 99))
                {
                    intState = STATE_LEVEL_INTRO_SCREEN;
                    levelIndex = objPickALevel.SelectedLevel;
                    LoadNextLevel();
                }
            }

            if (intState == STATE_LEVEL_INTRO_SCREEN)
            {
                if (!SpaceBarHasBeenPressed)
                {
                    if (keyboardState.IsKeyDown(Keys.Space))
                        SpaceBarHasBeenPressed = true;
                }

                if (keyboardState.IsKeyDown(Keys.Down))
                    blnEasyLevel = false;
                // Up is tested after Down, so with both held the easy option wins.
                if (keyboardState.IsKeyDown(Keys.Up))
                    blnEasyLevel = true;

                if (SpaceBarHasBeenPressed && ! keyboardState.IsKeyDown(Keys.Space))
                {
                    SpaceBarHasBeenPressed = false;
                    // Difficulty is copied into the level only when play starts, so changes made
                    // on the intro screen take effect together.
                    level.EasyLevel = blnEasyLevel;
                    intState = STATE_LEVEL_GAME;
                }

            }

            if (intState == STATE_LEVEL_GAME)
            {
                level.Update(keyboardState);
                if (level.IsDone())
                {
                    intState = STATE_LEVEL_EXIT_SCREEN;
                    // The exit screen lasts five seconds from the frame the level reports done.
                    PauseTime = DateTime.Now.AddSeconds(5);
					try
					{
						// VictorySound is null when loading failed; the empty catch lets the game
						// go on silently.
						VictorySound.Play();
					}
					catch
					{
						
					}
                }

            }

            if (intState == STATE_LEVEL_EXIT_SCREEN)
            {
                // Once the pause is over, the picker is reset before it is updated again on the
                // next frame.
                if (PauseTime <= DateTime.Now)
                {
                    intState = STATE_LEVEL_START;
                    objPickALevel.Reset();
                }
            }

            base.Update(gameTime);
        }

        // handle any requests to exit or reset the game
        private void HandleInput()
        {
            // Allows the game to exit
            keyboardState = Keyboard.GetState();

            // Escape exits from the picker and returns from play to the picker; on the intro and
            // exit screens it is ignored but still latched.
            if (!EscapeButtonIsPressed)
            {
                if (keyboardState.IsKeyDown(Keys.Escape))
                {
                    EscapeButtonIsPressed = true;

                    if (intState == STATE_LEVEL_START)
                        Exit();

                    if (intState == STATE_LEVEL_GAME)
                    {
                        intState = STATE_LEVEL_START;
                        objPickALevel.Reset();
                    }


                }
            }

            // Releasing Escape re-arms the latch, so holding it never triggers twice.
            if (!keyboardState.IsKeyDown(Keys.Escape))
                EscapeButtonIsPressed = false;
        }


        protected override void Draw(GameTime gameTime)
        {
            Vector2 basePosition;

            // A change of second closes the count; e.g. 58 frames drawn during second 10 give
            // LastFPS = 58 when second 11 begins.
            if (DateTime.Now.Second != intSecond)
            {
                intSecond = DateTime.Now.Second;
                LastFPS = FPS;
                FPS = 0;
            }

            FPS = FPS + 1;


            GraphicsDevice.Clear(Color.Black);

            basePosition = new Vector2(0f, 0f);

            spriteBatch.Begin();

            if (intState == STATE_LEVEL_START)
                objPickALevel.Draw(gameTime, spriteBatch);


            if (intState == STATE_LEVEL_INTRO_SCREEN)
            {
                spriteBatch.Draw(LevelStartBackground, basePosition, Color.White);

                basePosition.X = 50f;
                basePosition.Y = 70f;
                DrawShadowedString(hudFont2, "Difficulty:", basePosition, Color.White);

                basePosition.X = 200f;
                basePosition.Y = 190f;
                DrawShadowedString(hudFont2, "Easy", basePosition, Color.White);

                basePosition.X = 200f;
                basePosition.Y = 290f;
                DrawShadowedString(hudFont2, "Normal", basePosition, Color.White);

                // The arrow sits 10 pixels below the label it points at: Easy is at 190, so the
                // arrow is at 200; Normal is at 290, so it is at 300.
                if (blnEasyLevel)
                {
                    basePosition.X = 70f;
                    basePosition.Y = 200f;
                }
                else
                {
                    basePosition.X = 70f;
                    basePosition.Y = 300f;
                }
                spriteBatch.Draw(Arrow, basePosition, Color.White);

                basePosition.X = 30f;
                basePosition.Y = 430f;
                DrawShadowedString(hudFont2, "Sugar Pup:", basePosition, Color.White);

                basePosition.X = 100f;
                basePosition.Y = 500f;
                DrawShadowedString(hudFont2, "Can you get " + level.GoalPoints + " Points?", basePosition, Color.LightPink);

            }

            if (intState == STATE_LEVEL_GAME)
            {
                // The background switches as soon as the score reaches GoalPoints and stays
                // switched for the rest of the level.
                if (level.Score < level.GoalPoints)
                    spriteBatch.Draw(gameBackground, basePosition, Color.White);
                else
                    spriteBatch.Draw(gameBackgroundGoalMet, basePosition, Color.White);

                level.Draw(gameTime, spriteBatch);

                basePosition.X = 690f;
                basePosition.Y = 0f;
                // A score of exactly 1 takes the singular word; 0 and all other values take the
                // plural.
                if (level.Score == 1)
                    DrawShadowedString(hudFont, level.Score + " Point", basePosition, Color.Pink);
                else
                    DrawShadowedString(hudFont, level.Score + " Points", basePosition, Color.Pink);
            }

            if (intState == STATE_LEVEL_EXIT_SCREEN)
            {
                basePosition = new Vector2(0f, 0f);
				
				spriteBatch.Draw(LevelEndBackground, basePosition, Color.White);

                basePosition.X = 30f;
                basePosition.Y = 430f;
                DrawShadowedString(hudFont2, "Good Job Sugar Pup!", basePosition, Color.White);

                basePosition.X = 100f;
                basePosition.Y = 500f;
                if (level.Score == 1)
                    DrawShadowedString(hudFont2, "You got " + level.Score + " Point!", basePosition, Color.Orange);
                else
                    DrawShadowedString(hudFont2, "You got " + level.Score + " Points!", basePosition, Color.Orange);
			}
			
			spriteBatch.End();
			
			
            base.Draw(gameTime);
        }

        private void LoadNextLevel()
        {
            // Dispose the old level, if one exists
            if (level != null)
                level.Dispose();

            // Load the level.
            string levelPath = string.Format("Content/Levels/{0}.txt", levelIndex);
            // Index 3 opens Content/Levels/3.txt; the using block closes the stream as soon as the
            // Level constructor returns, so Level must read the file during construction.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                level = new Level(Services, fileStream, levelIndex);

            string gmPath = "";
            // The first load sets the flag to true and uses B, the second uses A, and so on.
            GoalMetImagePointer = !GoalMetImagePointer;

            if (GoalMetImagePointer == false)
                gmPath = "Backgrounds/LevelGoalMetA";
            else
                gmPath = "Backgrounds/LevelGoalMetB";

            // Indexes 8 and 9 override the alternation with their own C and D backgrounds.
            if (levelIndex == 8)
                gmPath = "Backgrounds/LevelGoalMetC";

            if (levelIndex == 9)
                gmPath = "Backgrounds/LevelGoalMetD";

            gameBackgroundGoalMet = Content.Load<Texture2D>(gmPath);
        }

        /// <summary>
        /// The black copy is drawn first, one pixel right and down, so the colored text lands on
        /// top with a shadow.
        /// </summary>
        private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }
    }
}
