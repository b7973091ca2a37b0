/*
 * Moves the character on the level-select screen in four directions and draws the same mirrored
 * walk cycle as Player. Its sprites load through the owning PickALevel's Content, and PickALevel
 * reads Position to decide which house was chosen. Unlike Player, it has no cheat mode and uses
 * fixed screen limits rather than level bounds.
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
    class PlayerIntro
    {
        Texture2D gameSugarPup1;
        Texture2D gameSugarPup2;
        Texture2D gameSugarPup3;
        Texture2D gameSugarPup1L;
        Texture2D gameSugarPup2L;
        Texture2D gameSugarPup3L;
        Vector2 position;
        bool isfacingleft;
        PickALevel myPickALevel;

        /// <summary>
        /// Rises by 3 on any frame an arrow is held and wraps to 0 at 70. Draw picks the sprite
        /// from the ranges 0–10, 11–30, 31–50 and above 50.
        /// </summary>
        int intAnimation = 0;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public bool IsFacingLeft
        {
            get { return isfacingleft; }
            set { isfacingleft = value; }
        }

        public PickALevel PickALevel
        {
            get { return myPickALevel; }
        }

        /// <summary>
        /// Uses the first right-facing sprite's size whatever frame is drawn.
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

        public PlayerIntro(PickALevel prmPickALevel, Vector2 position)
        {         
            // Must be stored before LoadContent, which loads through this PickALevel's Content.
            myPickALevel = prmPickALevel;
            LoadContent();
            Reset(position);
        }

        public void LoadContent()
        {
            gameSugarPup1 = myPickALevel.Content.Load<Texture2D>("Sprites/SPW1");
            gameSugarPup2 = myPickALevel.Content.Load<Texture2D>("Sprites/SPW2");
            gameSugarPup3 = myPickALevel.Content.Load<Texture2D>("Sprites/SPW3");
            gameSugarPup1L = myPickALevel.Content.Load<Texture2D>("Sprites/SPW1L");
            gameSugarPup2L = myPickALevel.Content.Load<Texture2D>("Sprites/SPW2L");
            gameSugarPup3L = myPickALevel.Content.Load<Texture2D>("Sprites/SPW3L");
            
        }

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

            // The counter advances whenever any arrow is down, even when the move below is blocked
            // by a limit.
            if (keyboardState.IsKeyDown(Keys.Left) ||
            keyboardState.IsKeyDown(Keys.Right) ||
            keyboardState.IsKeyDown(Keys.Up) ||
            keyboardState.IsKeyDown(Keys.Down))
            {
                intAnimation += 3;
                if (intAnimation >= 70) intAnimation = 0;
                runEffectSeenThisLoop = true;
            }
            if (keyboardState.IsKeyDown(Keys.Left))
            {
                // Each bound is tested before the 5-pixel step, so the final value overshoots by
                // up to 5. From X 255, Left walks to 20, takes one more step to 15, and stops
                // there.
                if (position.X >= 20)
                {
                    position.X -= 5;
                    isfacingleft = true;
                }
            }

            if (keyboardState.IsKeyDown(Keys.Right))
            {
                // 785 - 105 = 680, so moving right X can reach at most 685.
                if (position.X <= 785 - 105)
                {
                    position.X += 5;
                    IsFacingLeft = false;
                }
            }
            if (keyboardState.IsKeyDown(Keys.Up))
            {
                // Y stays between 95 and 495. From the start Y of 300, forty Up steps reach 100
                // and one more gives 95.
                if (position.Y >= 100)
                {
                    position.Y -= 5;
                }
            }
            if (keyboardState.IsKeyDown(Keys.Down))
            {
                if (position.Y <= 490)
                {
                    position.Y += 5;
                }
            }
            // With no arrow held the counter resets, so Draw shows the first sprite while idle.
            if (!runEffectSeenThisLoop)
                intAnimation = 0;
        }
    }

}
