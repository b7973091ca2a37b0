using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace TheAdventuresOfSugarPup.Tests
{
    // One game for the whole run: its first frame opens the window and the GraphicsDevice that
    // the game's own classes load their content through. MonoGame serves the device only on the
    // thread that first used it, so each test runs on that thread through Run.
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        TheAdventuresOfSugarPupGame game;

        public GameFixture()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
            Run(services => { game = new TheAdventuresOfSugarPupGame(); game.RunOneFrame(); });
        }

        public void Run(Action<IServiceProvider> test)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { test(game == null ? null : game.Services); }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null)
                failure.Throw();
        }

        public void Dispose()
        {
            Run(services => game.Dispose());
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
