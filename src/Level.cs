using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TheAdventuresOfSugarPup
{
    /// <summary>
    /// Owns the tile grid, the ball, the pup and a content manager of its own. The grid is indexed
    /// [column, row].
    /// </summary>
    class Level : IDisposable
    {
        Tile[,] tiles;
        ContentManager content;
        Player player;
        Ball ball;
        Vector2 ballStart;
        Vector2 playerStart;

        int score = 0;
        int goalPoints;
        bool easyLevel;

        int ballMinX;
        int ballMaxX;
        int ballMaxY;

        public ContentManager Content
        {
            get { return content; }
        }

        public Ball Ball
        {
            get { return ball; }
        }

        public int Score
        {
            get { return score; }
        }

        public int GoalPoints
        {
            get { return goalPoints; }
        }

        public bool EasyLevel
        {
            get { return easyLevel; }
            set { easyLevel = value; }
        }

        public int BallMinX
        {
            get { return ballMinX; }
        }

        public int BallMaxX
        {
            get { return ballMaxX; }
        }

        public int BallMaxY
        {
            get { return ballMaxY; }
        }

        /// <summary>
        /// The level file holds the goal on its first line, then one line per row of tiles: '.'
        /// passable, '1' to '6' Block1 to Block6, 'A' to 'D' ImpassableA to ImpassableD, 'O' the
        /// ball's start and 'P' the tile that the pup stands in at its start.
        /// </summary>
        public Level(IServiceProvider serviceProvider, Stream fileStream, int levelIndex)
        {
            // Each level has its own manager, so Dispose unloads this level's textures and no
            // others.
            content = new ContentManager(serviceProvider, "Content");

            // This must run before the ball and the pup are built, because it sets ballStart and
            // playerStart.
            LoadTiles(fileStream);

            ball = new Ball(this, ballStart);
            player = new Player(this, playerStart);
            // The pup's feet rest on the bottom of its start tile.
            player.Position -= new Vector2(0, player.BoundingRectangle.Height);

            // The outer tiles are the walls and the floor, so the ball moves between them.
            ballMinX = Tile.Width;
            // With 30-pixel tiles and a 20-pixel ball, 12 columns give (12 - 1) * 30 - 20 = 310
            // and 8 rows give (8 - 1) * 30 - 20 = 190.
            ballMaxX = (tiles.GetLength(0) - 1) * Tile.Width - ball.BoundingRectangle.Width;
            ballMaxY = (tiles.GetLength(1) - 1) * Tile.Height - ball.BoundingRectangle.Height;
        }

        /*
        Reads the goal and the rows of tiles from the level file.
        */
        private void LoadTiles(Stream fileStream)
        {
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(fileStream))
            {
                // The first line must be a whole number. int.Parse throws on anything else,
                // including an empty file.
                goalPoints = int.Parse(reader.ReadLine());
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }

            // The first row fixes the width. A shorter later row throws, a longer one has its
            // extra characters ignored, and a file with no rows throws here.
            tiles = new Tile[lines[0].Length, lines.Count];
            for (int y = 0; y < lines.Count; y++)
                for (int x = 0; x < lines[0].Length; x++)
                    tiles[x, y] = LoadTile(lines[y][x], x, y);
        }

        private Tile LoadTile(char tileType, int x, int y)
        {
            Vector2 position = new Vector2(x * Tile.Width, y * Tile.Height);
            TileCollision collision;

            switch (tileType)
            {
                case '.':
                    return new Tile(null, TileCollision.Passable);
                case 'O':
                    // Rows are read top to bottom, so with several 'O' the last one wins. With
                    // none, the ball starts at 0,0.
                    ballStart = position;
                    return new Tile(null, TileCollision.Passable);
                case 'P':
                    // This is the bottom left of the tile. The constructor lifts the pup by its
                    // own height from here.
                    playerStart = position + new Vector2(0, Tile.Height);
                    return new Tile(null, TileCollision.Passable);
                case '1': case '2': case '3': case '4': case '5': case '6':
                    // The digit becomes the enum value, so Block1 to Block6 must stay numbered 1
                    // to 6.
                    collision = (TileCollision)(tileType - '0');
                    break;
                case 'A': case 'B': case 'C': case 'D':
                    // ImpassableA to ImpassableD must stay consecutive in the enum.
                    collision = TileCollision.ImpassableA + (tileType - 'A');
                    break;
                default:
                    throw new NotSupportedException(string.Format("Unknown tile '{0}' at {1}, {2}.", tileType, x, y));
            }

            // The texture is named after the enum member, as in "Tiles/Block3". Passable tiles get
            // no texture, which is why Draw skips them.
            return new Tile(content.Load<Texture2D>("Tiles/" + collision), collision);
        }

        /*
        Finds the tile that the ball meets in a direction: for N, E, S and W the one just beyond
        that edge of the ball (where the edge spans two tiles, the first that is not passable),
        for NE, SE, SW and NW the one just beyond that corner.
        */
        private Point GetTileAtPos(string direction)
        {
            Rectangle bounds = ball.BoundingRectangle;
            // Left and Top lie inside the ball, so one is taken off to reach the pixel just
            // outside. Right and Bottom already lie one pixel outside.
            int left = bounds.Left - 1;
            int top = bounds.Top - 1;

            switch (direction)
            {
                case "N":
                    // Right - 1 is the ball's last column of pixels, so a ball flush with a tile
                    // edge tests only the tiles it overlaps.
                    return FirstBlock(TileAt(new Point(bounds.Left, top)), TileAt(new Point(bounds.Right - 1, top)));
                case "S":
                    return FirstBlock(TileAt(new Point(bounds.Left, bounds.Bottom)), TileAt(new Point(bounds.Right - 1, bounds.Bottom)));
                case "W":
                    return FirstBlock(TileAt(new Point(left, bounds.Top)), TileAt(new Point(left, bounds.Bottom - 1)));
                case "E":
                    return FirstBlock(TileAt(new Point(bounds.Right, bounds.Top)), TileAt(new Point(bounds.Right, bounds.Bottom - 1)));
                case "NE":
                    return TileAt(new Point(bounds.Right, top));
                case "SE":
                    return TileAt(new Point(bounds.Right, bounds.Bottom));
                case "SW":
                    return TileAt(new Point(left, bounds.Bottom));
                default:
                    // This covers "NW" and any other string.
                    return TileAt(new Point(left, top));
            }
        }

        private Point FirstBlock(Point first, Point second)
        {
            // Outside the grid also counts as not passable here, so the first point wins then.
            if (GetCollision(first) != TileCollision.Passable)
                return first;
            return second;
        }

        private static Point TileAt(Point pixel)
        {
            // Floor is used rather than integer division so that pixel -1 falls in tile -1,
            // outside the grid. Integer division would truncate it to tile 0.
            return new Point((int)Math.Floor((float)pixel.X / Tile.Width), (int)Math.Floor((float)pixel.Y / Tile.Height));
        }

        /*
        Outside the grid counts as a wall.
        */
        private TileCollision GetCollision(Point tile)
        {
            if (tile.X < 0 || tile.X >= tiles.GetLength(0) || tile.Y < 0 || tile.Y >= tiles.GetLength(1))
                return TileCollision.ImpassableA;
            return tiles[tile.X, tile.Y].Collision;
        }

        public int GetBlockAtPos(string direction)
        {
            // 0 is passable. Other values are the TileCollision values, so 3 is Block3.
            return (int)GetCollision(GetTileAtPos(direction));
        }

        public void RemoveBlockAtPos(string direction)
        {
            Point tile = GetTileAtPos(direction);
            // Whatever tile is there is replaced, walls included.
            tiles[tile.X, tile.Y] = new Tile(null, TileCollision.Passable);
        }

        /*
        Called when the ball lands: the points bank only where the ball lands on the pup.
        Elsewhere they are lost and the ball waits at its start until it is launched again.
        */
        public void CheckPoints(int points)
        {
            if (ball.BoundingRectangle.Intersects(player.BoundingRectangle))
            {
                score += points;
            }
            else
            {
                ball.Reset(ballStart);
                ball.StopMoving();
            }
        }

        public void Update(KeyboardState keyboardState)
        {
            // The pup moves first, so the side it faces at the launch below already reflects this
            // frame's keys.
            player.Update(keyboardState);

            // Space launches the ball towards the side that the pup faces.
            if (keyboardState.IsKeyDown(Keys.Space))
            {
                if (player.IsFacingLeft)
                    ball.LaunchLeft();
                else
                    ball.LaunchRight();
            }

            // The ball moves after the launch, so the launch frame already carries it from 30,30
            // to 35,35.
            ball.Update(keyboardState);
        }

        /*
        The level is done once no point block is left and the ball has reported its points.
        */
        public bool IsDone()
        {
            // Only Block3 counts as a point block. Other blocks may remain.
            foreach (Tile tile in tiles)
                if (tile.Collision == TileCollision.Block3)
                    return false;
            // Points the ball still carries keep the level open until they are reported.
            return ball.PointCount == 0;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int y = 0; y < tiles.GetLength(1); y++)
                for (int x = 0; x < tiles.GetLength(0); x++)
                    if (tiles[x, y].Collision != TileCollision.Passable)
                        spriteBatch.Draw(tiles[x, y].Texture, new Vector2(x, y) * Tile.Size, Color.White);

            player.Draw(spriteBatch);
            ball.Draw(spriteBatch);
        }

        public void Dispose()
        {
            // This unloads every asset loaded through this level's manager, the tile textures
            // included.
            Content.Unload();
        }
    }
}
