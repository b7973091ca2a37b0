#region Using Statements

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
    /// <summary>
    /// Collision Types
    /// </summary>
    enum TileCollision
    {
        /// <summary>
        /// A passable tile is one which does not hinder motion in any way, and appear
        // to be just empty space.
        /// </summary>
        Passable = 0,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block1 = 1,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block2 = 2,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block3 = 3,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block4 = 4,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block5 = 5,
        /// <summary>
        /// A blocking tile is a solid as can be; players and enemies alike cannot
        // move through these tiles.
        /// </summary>
        Block6 = 6,
        /// <summary>
        /// Impassable Build
        /// </summary>
        ImpassableA = 7,
        /// <summary>
        /// Impassable Build
        /// </summary>
        ImpassableB = 8,
        /// <summary>
        /// Impassable Build
        /// </summary>
        ImpassableC = 9,
        /// <summary>
        /// Impassable Build
        /// </summary>
        ImpassableD = 10,
    }
}
