using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TheAdventuresOfSugarPup
{
    class Ball
    {          
        Texture2D gameBall;
        Texture2D gameBallBorder;

        Vector2 position;
        Vector2 speed;

        Level level;

        private int BallSpeedSlowDownPhase = 0;

        private bool BallPause = false;

        private int intPointCount = 0;

        public int PointCount
        {
            get { return intPointCount; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Speed
        {
            get { return speed; }
        }

        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// The size comes from the loaded texture, so this needs LoadContent to have run. The
        /// position is truncated toward zero.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                return new Rectangle((int)position.X, (int)position.Y, gameBall.Width, gameBall.Height);
            }
        }

        /// <summary>
        /// The ball starts stationary at the given position. Content is loaded before the ball can
        /// be drawn or measured.
        /// </summary>
        public Ball(Level level, Vector2 position)
        {
            this.level = level;

            LoadContent();

            Reset(position);

            speed.X = 0;
            speed.Y = 0;
        }

        /*
        Loads the ball's texture.
        */
        public void LoadContent()
        {
            // This reads through the Level property, so the level must be assigned before
            // LoadContent is called.
            gameBall = Level.Content.Load<Texture2D>("Sprites/Ball20White");
            gameBallBorder = Level.Content.Load<Texture2D>("Sprites/Ball20WhiteBorder");
        }

        public void Reset(Vector2 position)
        {
            Position = position;
        }

        /*
        Draws the ball.
        */
        public void Draw(SpriteBatch spriteBatch)
        {
            // The tint moves from red toward blue as points grow, and reaches its end colour at 40
            // points. Green stays fixed at 78.
            int g = 78;

            int pointsInt = intPointCount;

            // Clamping to 40 keeps r at 9 or more and b at 255 or less, so neither channel leaves
            // the 0 to 255 range.
            if (pointsInt > 40)
                pointsInt = 40;

            // The multiply comes before the integer divide so small counts are not lost. For
            // example, 20 points gives 243 * 20 / 40 = 121, so r = 131.
            int r = 252 - 243 * pointsInt / 40;

            // With 20 points this gives 62 * 20 / 40 = 31, so b = 224. At 0 points the colour is
            // (252, 78, 193), and at 40 or more it is (9, 78, 255).
            int b = 193 + 62 * pointsInt / 40;

            spriteBatch.Draw(gameBall, position, new Color(r, g, b));
        }

        /*
        Updates the position of the ball, moving it in the direction of its current speed. 
        Also decides what to do when the ball hits a wall, according to what block it is 
        bouncing against and its direction when colliding.
        */
        public void Update(KeyboardState keyboardState)
        {
            // On the easy setting, once the ball has points and is falling below Y 350, it moves
            // only every other frame. On a pause frame it is nudged 2 pixels along its travel and
            // does not move. On the next frame the nudge is undone and the ball moves normally, so
            // its speed is halved.
            if (this.Level.EasyLevel == true)
            {
                if (BallPause == true)
                {
                    // This clears the pause before the movement block below, so this frame still
                    // moves the ball after the nudge is undone.
                    BallPause = false;

                    position.Y -= 2;

                    // When speed.X is 0 there is no horizontal nudge, both here and when the nudge
                    // is applied, so the two always cancel.
                    if (speed.X > 0)
                        position.X -= 2;
                    if (speed.X < 0)
                        position.X += 2;               
                }
                else
                {
                    if (intPointCount > 0 && position.Y > 350)
                    {
                        if (speed.Y > 0)
                        {
                            // The nudge applied here is reversed exactly on the following frame,
                            // so no drift builds up.
                            BallPause = true;

                            position.Y += 2;

                            if (speed.X > 0)
                                position.X += 2;
                            if (speed.X < 0)
                                position.X -= 2;
                        }
                    }
                }
            }

           // These checks run in sequence against the current speed. A bounce inside one method
           // can flip the direction so that a later check here also matches, which lets two
           // direction handlers run in the same frame. Changing the order of these checks changes
           // the bounce behaviour.
           if(BallPause == false)
           {
               if (speed.X > 0 && speed.Y < 0)
                   MovingNorthEast();
               if (speed.X > 0 && speed.Y > 0)
                   MovingSouthEast();
               if (speed.X < 0 && speed.Y > 0)
                   MovingSouthWest();
               if (speed.X < 0 && speed.Y < 0)
                   MovingNorthWest();             
            
                //Makes the ball move according to its speed.
                position.X += speed.X;
                position.Y += speed.Y;

                // Points are reported and reset only when Y lands exactly on BallMaxY, because
                // this is an equality test on a float.
                if (position.Y == level.BallMaxY)
                {
                    level.CheckPoints(intPointCount);
                    // The count is cleared after reporting so the same points are not reported
                    // twice and the tint returns to its starting colour.
                    intPointCount = 0;
                }
           }
        }


        /*
        Updates the position of the ball, moving it in the direction of its current speed. 
        Also decides what to do when the ball hits a wall, according to what block it is 
        bouncing against and its direction when colliding.
        */
        public void Update_OLD(KeyboardState keyboardState)
        {

            BallSpeedSlowDownPhase++;

            if (BallSpeedSlowDownPhase == 3)
                BallSpeedSlowDownPhase = 0;
         
            BallPause = !BallPause;

            if(BallPause == true && intPointCount > 0 &&
               position.Y > 400 && speed.Y > 0)
            {
                return;
            }

            bool bBallSpeedSlowDownPhase = true;

            if (intPointCount > 0 && Position.Y > 380 && speed.Y == 5 && BallSpeedSlowDownPhase == 1)
                bBallSpeedSlowDownPhase = false;

            bBallSpeedSlowDownPhase = true;

            if (bBallSpeedSlowDownPhase == true)
            {

                if (speed.X > 0 && speed.Y < 0)
                    MovingNorthEast();
                if (speed.X > 0 && speed.Y > 0)
                    MovingSouthEast();
                if (speed.X < 0 && speed.Y > 0)
                    MovingSouthWest();
                if (speed.X < 0 && speed.Y < 0)
                    MovingNorthWest();

                //Makes the ball move according to its speed.
                position.X += speed.X;
                position.Y += speed.Y;

                if (position.Y == level.BallMaxY)
                {
                    level.CheckPoints(intPointCount);
                    intPointCount = 0;
                }
            }
        }

        /*
        Makes the ball read the northeast, north, east and northeast blocks and
        decide what to do: change direction or break the block.
        */
        private void MovingNorthEast()
        {
            int N = 0;
            int NE = 0;
            int E = 0;

            N = level.GetBlockAtPos("N");
            NE = level.GetBlockAtPos("NE");
            E = level.GetBlockAtPos("E");

            //Only north block is active.
            if (N != 0 && E == 0)
            {
                speed.Y *= -1;

                if (N == 3)
                {
                    level.RemoveBlockAtPos("N");
                    intPointCount++;
                }

                if (N == 2)
                    level.RemoveBlockAtPos("N");
            }
            //Only east block is active.
            if (N == 0 && E != 0)
            {
                speed.X *= -1;

                if (E == 3)
                {
                    level.RemoveBlockAtPos("E");
                    intPointCount++;
                }

                if (E == 2)
                    level.RemoveBlockAtPos("E");
            }
            //Only northeast block is active.
            if (N == 0 && E == 0 && NE != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (NE == 3)
                {
                    level.RemoveBlockAtPos("NE");
                    intPointCount++;
                }

                if (NE == 2)
                    level.RemoveBlockAtPos("NE");
            }

            //North and east blocks are active.
            if (N != 0 && E != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (N == 3)
                {
                    level.RemoveBlockAtPos("N");
                    intPointCount++;
                }
                if (E == 3)
                {
                    level.RemoveBlockAtPos("E");
                    intPointCount++;

                }

                if (N == 2)
                    level.RemoveBlockAtPos("N");
                if (E == 2)
                    level.RemoveBlockAtPos("E");
            }
        }

        /*
        Makes the ball read the southeast, south, east and southeast blocks and
        decide what to do: change direction or break the block.
        */
        private void MovingSouthEast()
        {
            int S = 0;
            int SE = 0;
            int E = 0;

            S = level.GetBlockAtPos("S");
            SE = level.GetBlockAtPos("SE");
            E = level.GetBlockAtPos("E");

            
            // Only south block is active.
            
            if (S != 0 && E == 0)
            {
                speed.Y *= -1;

                if (S == 3)
                {
                    level.RemoveBlockAtPos("S");
                    intPointCount++;
                }

                if (S == 2)
                    level.RemoveBlockAtPos("S");
            }
            
            // Only east block is active.
            if (S == 0 && E != 0)
            {
                speed.X *= -1;

                if (E == 3)
                {
                    level.RemoveBlockAtPos("E");
                    intPointCount++;
                }

                if (E == 2)
                    level.RemoveBlockAtPos("E");
            }
            // Only southeast block is active.
            if (S == 0 && E == 0 && SE != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (SE == 3)
                {
                    level.RemoveBlockAtPos("SE");
                    intPointCount++;
                }

                if (SE == 2)
                    level.RemoveBlockAtPos("SE");
            }             
            
            // South and east blocks are active.
            if (S != 0 && E != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (S == 3)
                {
                    level.RemoveBlockAtPos("S");
                    intPointCount++;
                }
                if (E == 3)
                {
                    level.RemoveBlockAtPos("E");
                    intPointCount++;

                }

                if (S == 2)
                    level.RemoveBlockAtPos("S");
                if (E == 2)
                    level.RemoveBlockAtPos("E");
            }
        }

        /*
        Makes the ball read the southwest, south, west and southwest blocks and
        decide what to do: change direction or break the block.
        */
        private void MovingSouthWest()
        {
            int S = 0;
            int SW = 0;
            int W = 0;
            S = level.GetBlockAtPos("S");
            SW = level.GetBlockAtPos("SW");
            W = level.GetBlockAtPos("W");


            //Only south block is active.
            if (S != 0 && W == 0)
            {
                speed.Y *= -1;

                if (S == 3)
                {
                    level.RemoveBlockAtPos("S");
                    intPointCount++;
                }

                if (S == 2)
                    level.RemoveBlockAtPos("S");
            }
            //Only west block is active.
            if (S == 0 && W != 0)
            {
                speed.X *= -1;

                if (W == 3)
                {
                    level.RemoveBlockAtPos("W");
                    intPointCount++;
                }

                if (W == 2)
                    level.RemoveBlockAtPos("W");
            }
            //Only southwest block is active.
            if (S == 0 && W == 0 && SW != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (SW == 3)
                {
                    level.RemoveBlockAtPos("SW");
                    intPointCount++;
                }

                if (SW == 2)
                    level.RemoveBlockAtPos("SW");
            }

            //South and west blocks are active.
            if (S != 0 && W != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (S == 3)
                {
                    level.RemoveBlockAtPos("S");
                    intPointCount++;
                }
                if (W == 3)
                {
                    level.RemoveBlockAtPos("W");
                    intPointCount++;

                }

                if (S == 2)
                    level.RemoveBlockAtPos("S");
                if (W == 2)
                    level.RemoveBlockAtPos("W");
            }
        }

        /*
        Makes the ball read the northwest, north, west and northwest blocks and
        decide what to do: change direction or break the block.
        */
        private void MovingNorthWest()
        {
            int N = 0;
            int NW = 0;
            int W = 0;

            N = level.GetBlockAtPos("N");
            NW = level.GetBlockAtPos("NW");
            W = level.GetBlockAtPos("W");


            //Only north block is active.
            if (N != 0 && W == 0)
            {
                speed.Y *= -1;

                if (N == 3)
                {
                    level.RemoveBlockAtPos("N");
                    intPointCount++;
                }

                if (N == 2)
                    level.RemoveBlockAtPos("N");
            }
            //Only west block is active.
            if (N == 0 && W != 0)
            {
                speed.X *= -1;

                if (W == 3)
                {
                    level.RemoveBlockAtPos("W");
                    intPointCount++;
                }

                if (W == 2)
                    level.RemoveBlockAtPos("W");
            }
            //Only northwest block is active.
            if (N == 0 && W == 0 && NW != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (NW == 3)
                {
                    level.RemoveBlockAtPos("NW");
                    intPointCount++;
                }

                if (NW == 2)
                    level.RemoveBlockAtPos("NW");
            }

            //North and west blocks are active.
            if (N != 0 && W != 0)
            {
                speed.X *= -1;
                speed.Y *= -1;

                if (N == 3)
                {
                    level.RemoveBlockAtPos("N");
                    intPointCount++;
                }
                if (W == 3)
                {
                    level.RemoveBlockAtPos("W");
                    intPointCount++;

                }

                if (N == 2)
                    level.RemoveBlockAtPos("N");
                if (W == 2)
                    level.RemoveBlockAtPos("W");
            }
        }

        /*
        Set ball's direction to the left */
        public void LaunchLeft()
        {
            // A launch takes effect only while the ball has no horizontal speed, so pressing
            // launch during flight does nothing. Every launch starts the ball moving downward.
            if (speed.X == 0)
            {
                speed.X = -5;
                speed.Y = 5;
            }
        }

        /*
        Set ball's direction to the right
        */
        public void LaunchRight()
        {
            // This follows the same rule as LaunchLeft but moves the ball to the right.
            if (speed.X == 0)
            {
                speed.X = 5;
                speed.Y = 5;
            }
        }

        /// <summary>
        /// After stopping, the ball matches no direction handler in Update, and it can be launched
        /// again.
        /// </summary>
        public void StopMoving()
        {
            speed.X = 0;
            speed.Y = 0;
        }
    }
}
