/*
 * Tests steer PickALevel on the fixture's game thread by holding keys for set frame counts and
 * then reading SelectedLevel. SelectedLevel stays 99 until a choice is made, and a choice takes
 * effect on the frame after Space is let go.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace TheAdventuresOfSugarPup.Tests
{
    [Collection("Game")]
    public class PickALevelTests
    {
        readonly GameFixture game;

        public PickALevelTests(GameFixture game)
        {
            this.game = game;
        }

        static void Press(PickALevel picker, Keys key, int frames)
        {
            for (int i = 0; i < frames; i++)
                picker.Update(new KeyboardState(key));
        }

        [Fact]
        public void ReleasingSpaceOnAHouseSelectsItsLevel()
        {
            game.Run(services =>
            {
                PickALevel picker = new PickALevel(services);

                // From 255,300 to 150,190: the top left house, level 0.
                Press(picker, Keys.Left, 21);
                // At 5 pixels a frame, 21 frames of Left and 22 of Up make the 105 and 110 pixel
                // moves.
                Press(picker, Keys.Up, 22);
                Press(picker, Keys.Space, 1);
                // Holding Space alone does not choose yet.
                Assert.Equal(99, picker.SelectedLevel);
                picker.Update(new KeyboardState());

                Assert.Equal(0, picker.SelectedLevel);
            });
        }

        [Fact]
        public void ReleasingSpaceWhereNoHouseStandsSelectsNothing()
        {
            game.Run(services =>
            {
                PickALevel picker = new PickALevel(services);

                // No house stands under the cursor's start.
                Press(picker, Keys.Space, 1);
                picker.Update(new KeyboardState());

                Assert.Equal(99, picker.SelectedLevel);
            });
        }
    }
}
