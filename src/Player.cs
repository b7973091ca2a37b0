/*
 * Controls the in-game character, which walks left and right within limits taken from its Level
 * and draws a walk cycle whose sprites are mirrored by facing direction. Update either follows the
 * arrow keys or, in cheat mode, steers toward the Level's ball by itself. Both paths share one
 * animation counter that Draw maps to a sprite. Pressing C turns cheat mode on, and pressing Left
 * or Right turns it off. Textures come through Level.Content, so the level must be set before
 * LoadContent runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TheAdventuresOfSugarPup
{
    class Player
    {        
        Texture2D gameSugarPup1;
        Texture2D gameSugarPup2;
        Texture2D gameSugarPup3;
        Texture2D gameSugarPup1L;
        Texture2D gameSugarPup2L;
        Texture2D gameSugarPup3L;        
        Vector2 position;
        bool isfacingleft;
        Level level;
        bool cheatMode;

        /// <summary>
        /// Walk-cycle counter. It rises by 3 on each animated frame and wraps to 0 once it reaches
        /// 70, so it steps 0, 3, ... 69, then 0. Draw shows the first sprite for 0–10 and 31–50,
        /// the second for 11–30, and the third above 50.
        /// </summary>
        int intAnimation = 0;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public bool CheatMode
        {
            get { return cheatMode; }
            set { cheatMode = value; }
        }

        public bool IsFacingLeft
        {
            get { return isfacingleft; }
            set { isfacingleft = value; }
        }
        
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Sized from the first right-facing sprite whatever frame is drawn. The position is
        /// truncated to whole pixels.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                return new Rectangle((int)position.X,
                                     (int)position.Y,
                                     gameSugarPup1.Width,
                                     gameSugarPup1.Height);
            }
        }
        

        public Player(Level level, Vector2 position)
        {
            // Assigned before LoadContent, which reads Level.Content.
            this.level = level;

            LoadContent();

            Reset(position);
        }

        public void LoadContent()
        {
            gameSugarPup1 = this.Level.Content.Load<Texture2D>("Sprites/SPW1");
            gameSugarPup2 = this.Level.Content.Load<Texture2D>("Sprites/SPW2");
            gameSugarPup3 = this.Level.Content.Load<Texture2D>("Sprites/SPW3");
            gameSugarPup1L = this.Level.Content.Load<Texture2D>("Sprites/SPW1L");
            gameSugarPup2L = this.Level.Content.Load<Texture2D>("Sprites/SPW2L");
            gameSugarPup3L = this.Level.Content.Load<Texture2D>("Sprites/SPW3L");
            
        }

        /// <summary>
        /// Leaves the animation counter and cheat mode unchanged.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            IsFacingLeft = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (isfacingleft == false)
            {
                if (intAnimation <= 10) spriteBatch.Draw(gameSugarPup1, position, Color.White);
                if (intAnimation > 10 && intAnimation <= 30) spriteBatch.Draw(gameSugarPup2, position, Color.White);
                if (intAnimation > 30 && intAnimation <= 50) spriteBatch.Draw(gameSugarPup1, position, Color.White);
                if (intAnimation > 50) spriteBatch.Draw(gameSugarPup3, position, Color.White);
            }
            else
            {
                if (intAnimation <= 10) spriteBatch.Draw(gameSugarPup1L, position, Color.White);
                if (intAnimation > 10 && intAnimation <= 30) spriteBatch.Draw(gameSugarPup2L, position, Color.White);
                if (intAnimation > 30 && intAnimation <= 50) spriteBatch.Draw(gameSugarPup1L, position, Color.White);
                if (intAnimation > 50) spriteBatch.Draw(gameSugarPup3L, position, Color.White);
            }
        }

        public void Update(KeyboardState keyboardState)
        {
            bool runEffectSeenThisLoop = false;

            // C is checked before the arrows, so holding C with Left or Right ends the frame with
            // cheat mode off and manual movement applied.
            if (keyboardState.IsKeyDown(Keys.C))
                CheatMode = true;
            if (cheatMode == true)
            {
                if (keyboardState.IsKeyDown(Keys.Left))
                    CheatMode = false;
                if (keyboardState.IsKeyDown(Keys.Right))
                    CheatMode = false;
            }

            if (cheatMode == false)
            {
                if (keyboardState.IsKeyDown(Keys.Left))
                {
                    // The bound is tested before the 8-pixel step, so X can end up to 8 below
                    // BallMinX. Holding Left and Right together runs both blocks: X is unchanged,
                    // the character faces right, and the counter rises by 6.
                    if (position.X >= level.BallMinX)
                    {
                        intAnimation += 3;
                        if (intAnimation >= 70) intAnimation = 0;
                        position.X -= 8;
                        isfacingleft = true;
                        runEffectSeenThisLoop = true;
                    }

                }

                if (keyboardState.IsKeyDown(Keys.Right))
                {
                    // Tested before stepping, so moving right X can reach at most BallMaxX - 72.
                    if (position.X <= level.BallMaxX - 80)
                    {
                        intAnimation += 3;
                        if (intAnimation >= 70) intAnimation = 0;
                        position.X += 8;
                        IsFacingLeft = false;
                        runEffectSeenThisLoop = true;
                    }
                }
            }
            if (cheatMode == true)
            {
                // 0 means hold still, 1 means move left and 2 means move right. The character
                // holds still while the ball's X is from 10 to 60 past its own X. For example, a
                // player at 200 with the ball at 230 stays at 0.
                int intLocationOfBall = 0;
                if (level.Ball.Position.X < position.X + 10)
                    intLocationOfBall = 1;
                if (level.Ball.Position.X > position.X + 60)
                    intLocationOfBall = 2;
                // In cheat mode the walk cycle advances every frame, even when the character
                // stands still or is blocked at a limit.
                intAnimation += 3;
                if (intAnimation >= 70) intAnimation = 0;
                runEffectSeenThisLoop = true;
                if (intLocationOfBall == 1)
                {
                    if (position.X >= level.BallMinX)
                    {
                        position.X -= 8;
                        isfacingleft = true;
                    }
                }

                if (intLocationOfBall == 2)
                {
                    if (position.X <= level.BallMaxX - 80)
                    {
                        position.X += 8;
                        IsFacingLeft = false;
                    }
                }
                
            }
            // A frame without animation resets the counter to 0, so the next step restarts the
            // cycle on the first sprite.
            if (!runEffectSeenThisLoop)
                intAnimation = 0;

            
        }
    }
}
