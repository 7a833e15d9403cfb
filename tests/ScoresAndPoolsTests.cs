/*
 * Unit tests that check score keeping and object pooling through the game's singletons, each
 * inside a Game that the using block disposes at the end. The local score tests fill a list, trim
 * it, format it, then save it and restart to reload it. The manager test adds named scores and
 * reads back one difficulty. The pool test spawns, despawns and respawns to show that instances
 * are reused.
 */
using System.IO;
using System.Linq;
using Xunit;

// The rules the game-over and score jobs rest on, through the scripts as the scene joins them.
public class ScoresAndPoolsTests
{
    [Fact]
    public void LocalHighScoresKeepTheBestTenListedBestFirst()
    {
        using (var game = new Game())
        {
            var scores = LocalHighScores.Instance.LocalEasyScores;
            // Ten scores, 10 to 100, fill the list, so 5 falls below its lowest entry and is
            // dropped.
            for (int i = 1; i <= 10; i++) LocalHighScores.Instance.AddToLocalScores(i * 10, scores);
            LocalHighScores.Instance.AddToLocalScores(5, scores);
            Assert.Equal(10, scores.Count);
            Assert.DoesNotContain(5f, scores);

            // 150 forces out the lowest score, 10, and the count stays at ten.
            LocalHighScores.Instance.AddToLocalScores(150, scores);
            Assert.Equal(10, scores.Count);
            Assert.DoesNotContain(10f, scores);
            // Each score is on its own line with a trailing newline, best first.
            Assert.Equal("150\n100\n90\n80\n70\n60\n50\n40\n30\n20\n", LocalHighScores.Instance.ReturnLocalScores(scores));
        }
    }

    [Fact]
    public void LocalHighScoresAreSavedToAndLoadedFromLeaderboardsDat()
    {
        using (var game = new Game())
        {
            LocalHighScores.Instance.AddToLocalScores(321, LocalHighScores.Instance.LocalHardScores);
            LocalHighScores.Instance.SaveLBData();
            Assert.True(File.Exists(Path.Combine(game.DataPath, "Leaderboards.dat")));

            // After the restart, only the saved hard score should come back, and the easy list
            // should be empty.
            game.Restart();
            Assert.Equal(new[] { 321f }, LocalHighScores.Instance.LocalHardScores);
            Assert.Empty(LocalHighScores.Instance.LocalEasyScores);
        }
    }

    [Fact]
    public void HighScoreManagerLoadsTheShippedDataAndListsOneDifficultyBestFirst()
    {
        using (var game = new Game())
        {
            var manager = HighScoreManager.Instance;
            Assert.Empty(manager.PlayerHighScores);
            manager.AddHighScore("Ragnar", 500, GameDifficulties.Easy);
            manager.AddHighScore("Ivar", 900, GameDifficulties.Easy);
            manager.AddHighScore("Bjorn", 700, GameDifficulties.Hard);

            // Only Easy entries are returned, so Bjorn's Hard score is left out, and 900 comes
            // before 500.
            var easy = manager.FindAndOrderHighScores(GameDifficulties.Easy);
            Assert.Equal(new[] { "Ivar", "Ragnar" }, easy.Select(s => s._name));
            Assert.Equal(new[] { 900, 500 }, easy.Select(s => s._score));
        }
    }

    [Fact]
    public void ASpawnPoolReusesDespawnedInstancesAndForgetsThemAsTheyGo()
    {
        using (var game = new Game())
        {
            var pool = PoolManager.SpawnPools["PickUps"];
            int before = pool.DespawnedObjects.Count;
            var first = pool.Spawn("Mushroom", new UnityEngine.Vector3(30, 0, 0));
            var second = pool.Spawn("Rune", new UnityEngine.Vector3(30, 1, 0));
            Assert.Equal(before + 2, pool.DespawnedObjects.Count);

            // Going from the end keeps indices valid while each despawn shrinks the list.
            for (int i = pool.DespawnedObjects.Count - 1; i >= 0; i--) pool.Despawn(pool.DespawnedObjects[i], pool.transform);
            Assert.Empty(pool.DespawnedObjects);
            Assert.False(first.gameObject.activeSelf);

            // Spawning Mushroom again returns the earlier instance, active again and moved to the
            // new position.
            var again = pool.Spawn("Mushroom", new UnityEngine.Vector3(30, 2, 0));
            Assert.Same(first, again);
            Assert.True(again.gameObject.activeInHierarchy);
            Assert.Equal(2f, again.position.y);
        }
    }
}
