/*
 * Runs a level-selection screen. The player steers a walking PlayerIntro character over a grid of
 * house pictures, and releasing Space records which grid cell it stands in. The constructor loads
 * every texture through its own ContentManager and passes itself to PlayerIntro, which loads its
 * sprites through the Content property, so the single Unload in Dispose frees both. Callers read
 * SelectedLevel after Update and call Reset to clear it before the screen is used again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TheAdventuresOfSugarPup
{
    class PickALevel : IDisposable
    {
        Texture2D objBackground;
        Texture2D objHouse1;
        Texture2D objHouse2;
        Texture2D objHouse3;
        Texture2D objHouse4;
        Texture2D objHouse5;
        Texture2D objHouse6;
        Texture2D objHouse7;
        Texture2D objHouse8;
        Texture2D objHouse9;
        Texture2D objHouse10;
        Texture2D objHouse11;
        ContentManager content;
        PlayerIntro player;
        /// <summary>
        /// Stays 99 until a Space release lands in a mapped cell. Update only ever writes 0 to 10,
        /// so 99 means no choice has been made yet.
        /// </summary>
        int selectedlevel;
        public ContentManager Content
        {
            get { return content; }
        }

        public int SelectedLevel
        {
            get { return selectedlevel; }
        }

        /// <summary>
        /// Set while Space is held. The selection runs on the frame Space is seen released, so
        /// holding the key picks once rather than every frame.
        /// </summary>
        bool SpaceBarHasBeenPressed = false;

        public PickALevel(IServiceProvider serviceProvider)
        {
            content = new ContentManager(serviceProvider, "Content");
            objBackground = content.Load<Texture2D>("Backgrounds/PickALevel");
            objHouse1 = content.Load<Texture2D>("Sprites/House1");
            objHouse2 = content.Load<Texture2D>("Sprites/House2");
            objHouse3 = content.Load<Texture2D>("Sprites/House3");
            objHouse4 = content.Load<Texture2D>("Sprites/House4");
            objHouse5 = content.Load<Texture2D>("Sprites/House5");
            objHouse6 = content.Load<Texture2D>("Sprites/House6");
            objHouse7 = content.Load<Texture2D>("Sprites/House7");
            objHouse8 = content.Load<Texture2D>("Sprites/House8");
            objHouse9 = content.Load<Texture2D>("Sprites/House9");
            objHouse10 = content.Load<Texture2D>("Sprites/House10");
            objHouse11 = content.Load<Texture2D>("Sprites/House11");
            // Created after content is set up, because PlayerIntro's constructor loads its sprites
            // through this object's Content property.
            player = new PlayerIntro(this, new Vector2(255, 300));
            selectedlevel = 99;
        }

        public void Reset()
        {
            selectedlevel = 99;
        }

        public void Update(KeyboardState keyboardState)
        {
            // The player moves before the Space check, so a release is tested against this frame's
            // position.
            player.Update(keyboardState);
            if (SpaceBarHasBeenPressed == false)
            {
                if (keyboardState.IsKeyDown(Keys.Space)) SpaceBarHasBeenPressed = true;
            }
            // Release edge: this is true only on the first frame after Space was down, because the
            // flag is cleared at once.
            if (!keyboardState.IsKeyDown(Keys.Space) && SpaceBarHasBeenPressed == true)
            {
                SpaceBarHasBeenPressed = false;
                // Cells are tested against the player's top-left position. Columns split at X 150,
                // 350 and 550, and rows split at Y 195 and 370. The outer columns and the bottom
                // row run to the edges of whatever range PlayerIntro allows.
                int topleftX = 95 + 55;
                int topmiddleX = 255 + 95;
                int toprightX = 455 + 95;
                int top = 100 + 95;
                int bottomleftX = 95 + 55;
                int bottommiddleX = 255 + 95;
                int bottomrightX = 455 + 95;
                int bottom = 100 + 270;
                if (player.Position.X <= topleftX && player.Position.Y <= top) selectedlevel = 0;
                if (player.Position.X > topleftX && player.Position.X <= topmiddleX && player.Position.Y <= top) selectedlevel = 1;
                if (player.Position.X > topmiddleX && player.Position.X <= toprightX && player.Position.Y <= top) selectedlevel = 2;
                if (player.Position.X > toprightX && player.Position.Y <= top) selectedlevel = 3;
                // The middle row has no rule for X between 150 and 350, which matches the empty
                // slot in Draw. The start position (255, 300) lies there, so releasing Space
                // without moving leaves SelectedLevel unchanged.
                if (player.Position.X <= topleftX && player.Position.Y > top && player.Position.Y <= bottom) selectedlevel = 4;
                // Example: a player at (400, 250) has X in (350, 550] and Y in (195, 370], so
                // level 10 is chosen, which is the slot drawn with objHouse11.
                if (player.Position.X > topmiddleX && player.Position.X <= toprightX && player.Position.Y > top && player.Position.Y <= bottom) selectedlevel = 10;
                if (player.Position.X > toprightX && player.Position.Y > top && player.Position.Y <= bottom) selectedlevel = 5;
                if (player.Position.X <= bottomleftX && player.Position.Y > bottom) selectedlevel = 6;
                if (player.Position.X > bottomleftX && player.Position.X <= bottommiddleX && player.Position.Y > bottom) selectedlevel = 7;
                if (player.Position.X > bottommiddleX && player.Position.X <= bottomrightX && player.Position.Y > bottom) selectedlevel = 8;
                if (player.Position.X > bottomrightX && player.Position.Y > bottom) selectedlevel = 9;
                
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The background goes first and the player last, so under call-order sorting the
            // character appears over the houses. Each level n is drawn with objHouse(n+1), except
            // level 10, whose objHouse11 sits at (425, 265).
            Vector2  pos = new Vector2(0, 0);
            spriteBatch.Draw(objBackground, pos, Color.White);
            pos = new Vector2(25, 100);
            spriteBatch.Draw(objHouse1, pos, Color.White);
            pos = new Vector2(225, 100);
            spriteBatch.Draw(objHouse2, pos, Color.White);
            pos = new Vector2(425, 100);
            spriteBatch.Draw(objHouse3, pos, Color.White);
            pos = new Vector2(625, 100);
            spriteBatch.Draw(objHouse4, pos, Color.White);
            pos = new Vector2(25, 265);
            spriteBatch.Draw(objHouse5, pos, Color.White);
            pos = new Vector2(425, 265);
            spriteBatch.Draw(objHouse11, pos, Color.White);
            pos = new Vector2(625, 265);
            spriteBatch.Draw(objHouse6, pos, Color.White);
            pos = new Vector2(25, 440);
            spriteBatch.Draw(objHouse7, pos, Color.White);
            pos = new Vector2(225, 440);
            spriteBatch.Draw(objHouse8, pos, Color.White);
            pos = new Vector2(425, 440);
            spriteBatch.Draw(objHouse9, pos, Color.White);
            pos = new Vector2(625, 440);
            spriteBatch.Draw(objHouse10, pos, Color.White);
            player.Draw(spriteBatch);
            
        }

        public void Dispose()
        {
            // Unloads everything this ContentManager loaded, including PlayerIntro's sprites, so
            // neither object can draw afterwards.
            Content.Unload();
        }
    
    }
}
