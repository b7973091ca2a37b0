/*
 * Tests drive Level on the shared game thread. Each one builds a level from text in a MemoryStream
 * or from a game level file, steps it frame by frame through Update with chosen keys held, then
 * checks the ball, points, score and IsDone. Wide keeps one 12 by 8 grid and swaps only the pup's
 * row, so one ball flight can end on the pup or away from it.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace TheAdventuresOfSugarPup.Tests
{
    /// <summary>
    /// Every test in the Game collection gets the same GameFixture, so they all share one game and
    /// its thread.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        readonly GameFixture game;

        public LevelTests(GameFixture game)
        {
            this.game = game;
        }

        // The ball starts at 30,30 and, launched right, meets the '3' below and to its right on
        // its third frame, goes back to the corner, then falls to the floor at 190,190.
        static string Wide(string pupRow)
        {
            return "1\n" +
                   "AAAAAAAAAAAA\n" +
                   "AO.........A\n" +
                   "A.3........A\n" +
                   "A..........A\n" +
                   "A..........A\n" +
                   "A..........A\n" +
                   "A" + pupRow + "A\n" +
                   "AAAAAAAAAAAA\n";
        }

        /// <summary>
        /// P at index 4 stands in grid column 5, pixels 150 to 180; the other row puts the pup in
        /// column 1.
        /// </summary>
        const string PupUnderLanding = "....P.....";
        const string PupAwayFromLanding = "P.........";

        static Level Load(IServiceProvider services, string text)
        {
            // ReadLine returns null after the last newline, so the trailing newline adds no empty
            // row, and the first line becomes GoalPoints.
            return new Level(services, new MemoryStream(Encoding.UTF8.GetBytes(text)), 0);
        }

        static void Step(Level level, int frames, params Keys[] keys)
        {
            // The same keys are held on each frame; with none given, every key reads as up.
            for (int i = 0; i < frames; i++)
                level.Update(new KeyboardState(keys));
        }

        [Fact]
        public void ALevelFileLoadsItsGoalBoundsAndStarts()
        {
            game.Run(services =>
            {
                Level level = Load(services, Wide(PupUnderLanding));

                Assert.Equal(1, level.GoalPoints);
                // 12 columns and 8 rows of 30 pixel tiles with a 20 pixel ball give 30, then 11 *
                // 30 - 20 = 310, then 7 * 30 - 20 = 190.
                Assert.Equal(30, level.BallMinX);
                Assert.Equal(310, level.BallMaxX);
                Assert.Equal(190, level.BallMaxY);
                Assert.Equal(new Vector2(30, 30), level.Ball.Position);
                Assert.Equal(0, level.Score);
            });
        }

        [Fact]
        public void EachLevelThePickerOffersOpensWithAGoalAndPointBlocks()
        {
            game.Run(services =>
            {
                // On a fresh level, a false IsDone means that a '3' is left or that the ball holds
                // points.
                for (int levelIndex = 0; levelIndex <= 10; levelIndex++)
                {
                    using (Stream fileStream = TitleContainer.OpenStream(string.Format("Content/Levels/{0}.txt", levelIndex)))
                    {
                        Level level = new Level(services, fileStream, levelIndex);
                        Assert.True(level.GoalPoints > 0);
                        Assert.False(level.IsDone());
                    }
                }
            });
        }

        [Fact]
        public void AnEdgeThatSpansTwoTilesMeetsTheFirstThatIsNotPassable()
        {
            game.Run(services =>
            {
                // The ball is 20 wide, so pixels 45 and 64 of its top edge fall in tile columns 1
                // and 2, and pixel row 59 is tile row 1. FirstBlock gives the '2', then the '3'
                // once the '2' is gone, then the passable tile, valued 0.
                Level level = Load(services, "1\nAAAAAA\nA23..A\nA....A\nA....A\nAP...A\nAAAAAA\n");
                // The ball's top edge lies under the '2' and the '3' alike.
                level.Ball.Position = new Vector2(45, 60);

                Assert.Equal(2, level.GetBlockAtPos("N"));
                level.RemoveBlockAtPos("N");
                Assert.Equal(3, level.GetBlockAtPos("N"));
                level.RemoveBlockAtPos("N");
                Assert.Equal(0, level.GetBlockAtPos("N"));
            });
        }

        [Theory]
        [InlineData(Keys.Left, 85)]
        [InlineData(Keys.Right, 95)]
        public void SpaceLaunchesTheBallTowardsTheSideThePupFaces(Keys turn, int xAfterLaunch)
        {
            game.Run(services =>
            {
                Level level = Load(services, "1\nAAAAAAA\nA..O..A\nA.....A\nA.....A\nA..P..A\nAAAAAAA\n");

                // The first frame turns the pup, and the second launches the ball from 90,30 by 5
                // pixels down and 5 towards the pup's side.
                Step(level, 1, turn);
                Step(level, 1, Keys.Space);

                Assert.Equal(new Vector2(xAfterLaunch, 35), level.Ball.Position);
            });
        }

        /// <summary>
        /// Only the '3' puts a point on the ball, and it is the one block kind that IsDone counts
        /// as still to clear.
        /// </summary>
        [Theory]
        [InlineData('1', 35, 0)]
        [InlineData('2', 45, 0)]
        [InlineData('3', 45, 1)]
        public void TheBallBreaksBlocksAndBouncesOffWallsAndSolidBlocks(char block, int xAfterSevenFrames, int points)
        {
            game.Run(services =>
            {
                Level level = Load(services, "1\nAAAAAA\nAO...A\nA." + block + "..A\nA....A\nA....A\nAP...A\nAAAAAA\n");

                // Frame 3 meets the block and turns the ball back, frame 5 turns it off the top
                // left corner, frame 7 passes where a broken block stood or turns back again.
                Step(level, 1, Keys.Space);
                Step(level, 6);

                Assert.Equal(xAfterSevenFrames, level.Ball.Position.X);
                Assert.Equal(points, level.Ball.PointCount);
            });
        }

        [Fact]
        public void LandingOnThePupBanksThePointsAndEndsTheLevel()
        {
            game.Run(services =>
            {
                Level level = Load(services, Wide(PupUnderLanding));

                Step(level, 1, Keys.Space);
                Step(level, 2);
                // The ball met the '3' on frame 3, and IsDone stays false while it carries that
                // point.
                Assert.Equal(1, level.Ball.PointCount);
                Assert.False(level.IsDone());

                Step(level, 33);
                // At 190,190, which is BallMaxY, the ball meets the pup, so CheckPoints banks the
                // point. IsDone turns true only because no '3' is left and PointCount is back to
                // 0.
                Assert.Equal(new Vector2(190, 190), level.Ball.Position);
                Assert.Equal(1, level.Score);
                Assert.True(level.IsDone());
            });
        }

        [Fact]
        public void LandingAwayFromThePupLosesThePointsAndTheBallWaitsForSpace()
        {
            game.Run(services =>
            {
                Level level = Load(services, Wide(PupAwayFromLanding));

                Step(level, 1, Keys.Space);
                Step(level, 45);
                // The ball landed clear of the pup, so CheckPoints reset it to 30,30 and stopped
                // it, and only the next Space moves it on.
                Assert.Equal(0, level.Score);
                Assert.Equal(new Vector2(30, 30), level.Ball.Position);

                Step(level, 1, Keys.Space);
                Assert.Equal(new Vector2(35, 35), level.Ball.Position);
            });
        }

        [Theory]
        [InlineData(true, 10)]
        [InlineData(false, 20)]
        public void OnEasyABallCarryingPointsFallsAtHalfSpeedBelow350(bool easyLevel, int fallInFourFrames)
        {
            game.Run(services =>
            {
                StringBuilder text = new StringBuilder("1\nAAAAAA\nAO...A\nA.3..A\n");
                for (int row = 0; row < 15; row++)
                    text.Append("A....A\n");
                text.Append("AP...A\nAAAAAA\n");
                Level level = Load(services, text.ToString());
                level.EasyLevel = easyLevel;

                Step(level, 1, Keys.Space);
                // This waits until the ball is below 350 and falling, and the 200 frame cap stops
                // a ball that never gets there.
                for (int frame = 0; frame < 200 && (level.Ball.Position.Y <= 350 || level.Ball.Speed.Y < 0); frame++)
                    Step(level, 1);
                Assert.Equal(1, level.Ball.PointCount);
                float y = level.Ball.Position.Y;
                Step(level, 4);

                Assert.Equal(fallInFourFrames, level.Ball.Position.Y - y);
            });
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void InCheatModeThePupFollowsTheBallUntilLeft(bool pressLeft, int score)
        {
            game.Run(services =>
            {
                Level level = Load(services, Wide(PupAwayFromLanding));

                // C is held with Space only on the first frame. With no later keys the pup ends up
                // where the ball lands and banks the point, while one frame of Left makes it miss.
                Step(level, 1, Keys.C, Keys.Space);
                if (pressLeft)
                    Step(level, 1, Keys.Left);
                Step(level, 40);

                Assert.Equal(score, level.Score);
            });
        }
    }
}
