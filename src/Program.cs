/*
 * Entry point: creates the game, runs it, and disposes it when Run returns.
 */
namespace TheAdventuresOfSugarPup
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (TheAdventuresOfSugarPupGame game = new TheAdventuresOfSugarPupGame())
            {
                game.Run();
            }
        }
    }
}
