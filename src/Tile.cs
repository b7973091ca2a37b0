/*
 * A map cell value that pairs a texture with a TileCollision setting. Every tile is 30 by 30, and
 * Size gives those constants as a Vector2.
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
    struct Tile
    {
        public Texture2D Texture;
        public TileCollision Collision;

        /// <summary>
        /// This initializer can use Width and Height, declared below, because they are compile-time
        /// constants.
        /// </summary>
        public static readonly Vector2 Size = new Vector2(Width, Height);

        public Tile(Texture2D texture, TileCollision collision)
        {
            Texture = texture;
            Collision = collision;
        }

        public const int Width = 30;
        public const int Height = 30;
    }
}
