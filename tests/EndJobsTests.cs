/*
 * Checks how a run ends and what follows it. Each fact starts a run through Game's commands, then
 * ends it by losing to the planet or by quitting from the pause menu. It then reads the result
 * back from the screen text, the captured console Output, PlayerPrefs and the files in the
 * temporary data folder. Every fact owns one Game in a using block, so disposing it asserts that
 * no runtime errors were logged and deletes that folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10, 11 and 13: the end of a run and its score, the achievements and the offer.
public class EndJobsTests
{
    [Fact]
    public void ThePlanetEndsTheRunOnTheScoreScreenWithTheScoreKeptReportedAndListed()
    {
        using (var game = new Game())
        {
            game.StartRun("EasyBtn");
            // Each frame aims at height 0 rather than resting at the bottom, which keeps the
            // viking in the planet's way. WaitUntil fails the fact if GameOver is not reached
            // within 60 s of game time.
            game.WaitUntil(() => GameManager.Instance.CurrentState == GameState.GameOver, 60f, () => game.FlyToward(0f));
            // One more short frame lets the score screen replace the in-game menu before the text
            // is read.
            var screen = game.Do("wait 0.02");
            Assert.Contains("menu: ScoreScreen, state: GameOver", screen);
            Assert.Equal(1, GameManager.Instance._deathCounter);

            // The run's score is saved under the easy key; requiring more than 5 shows the run
            // really scored before it ended.
            int score = PlayerPrefs.GetInt("LocalEasyScore");
            Assert.True(score > 5);
            Assert.Contains("Social: score " + score + " reported to LEADERBOARD_ID_EASY", game.Output);
            // The local leaderboard file holds JSON whose easy array starts with this run's score.
            Assert.Contains("\"_ezScore\":[" + score, File.ReadAllText(Path.Combine(game.DataPath, "Leaderboards.dat")));
            Assert.Equal(1, PlayerPrefs.GetInt("Say hello to my little planet"));

            // The high-scores button lists the saved score, so the same number must appear in its
            // text.
            Assert.Contains("ScoresText: " + score, game.Do("click HSBtn"));

            // Retry starts a fresh run at once on the same difficulty. The projectile count is
            // back to Easy's 9, the score is 0, no mushroom or rune sprites remain from the last
            // run, and the viking stands at the start height.
            screen = game.Do("click RetryBtn");
            Assert.Contains("menu: InGame, state: Gameplay", screen);
            Assert.Equal(GameDifficulties.Easy, GameManager.Instance.CurrentDifficulty);
            Assert.Equal(9, GameManager.Instance.ProjectileCount);
            Assert.Equal(0, GameManager.Instance.PlayerHighScore);
            Assert.DoesNotContain("sprite Mushroom", screen);
            Assert.DoesNotContain("sprite Rune", screen);
            // A precision of 0 compares both heights after rounding to whole units.
            Assert.Equal(GameManager.Instance.startpos.y, PlayerControls.Instance.transform.position.y, 0);
        }
    }

    [Fact]
    public void QuittingFromThePauseMenuEndsTheRunAndTheScoreScreenLeadsBack()
    {
        using (var game = new Game())
        {
            game.StartRun("MediumBtn");
            // Five seconds of play on Medium, then pause and quit, ends the run on the score
            // screen just as losing does.
            Assert.Contains("menu: ScoreScreen, state: GameOver", game.Do("wait 5", "click PauseBtn", "click QuitBtn"));
            int score = PlayerPrefs.GetInt("LocalMediumScore");
            // With no input over those five seconds, the saved Medium score comes out at exactly
            // 4.
            Assert.Equal(4, score);
            Assert.Contains("Social: score 4 reported to LEADERBOARD_ID_MEDIUM", game.Output);
            Assert.Contains("menu: DifficultySelection, state: InMenus", game.Do("click ScoreScreenBackBtn"));

            // A Hard run is set off with one tap and quit at once. The score screen's fortune
            // button then opens the wheel rather than the difficulty list.
            game.Do("click HardBtn", "touch 300 540", "click PauseBtn", "click QuitBtn");
            Assert.Contains("menu: FortuneWheelScreen", game.Do("click ScoreFortuneBtn"));
            // the game goes on after a run quit from the pause: the wheel turns and stops on a prize
            Assert.Matches("PopUpText: You won", game.Do("click AdBtn", "click SpinBtn", "wait 8"));
        }
    }

    [Fact]
    public void TenMushroomsInAllUnlockTheirAchievementWhichIsReportedKeptAndResetClearsProgress()
    {
        // Nine mushrooms are already saved, so the first mushroom eaten in this run brings the
        // total to ten.
        using (var game = new Game(new { Mushrooms = 9 }))
        {
            game.StartRun("EasyBtn");
            // The list is read once here and compared by reference further down.
            var achievements = AllAchievements.Instance._achievements;
            game.Do("wait 0.1");
            // A tenth of a second in, nothing has been eaten yet, so the achievement is still
            // locked.
            Assert.Equal(0, achievements[1]._unlockValue);
            // Each frame chases the next mushroom on the screen, or heads low to -4 when none is
            // coming.
            game.WaitUntil(() => achievements[1]._unlockValue == 1, 60f,
                () => game.FlyToward(Game.NextMushroomHeight(-4f)));
            game.Do("wait 0.02");
            Assert.Contains("Social: achievement YOUR_ACHIEVEMENT_ID_01 at 100%", game.Output);

            // the planet too, resting out of its way at the bottom
            game.WaitUntil(() => achievements[4]._unlockValue == 1, 40f);
            // Quitting saves the mushroom total, which must now read exactly 10.
            game.Do("click PauseBtn", "click QuitBtn");
            Assert.Equal(10, PlayerPrefs.GetInt("Mushrooms"));

            // Restart rebuilds the scene over the same data folder, so the saved unlocks reload
            // into a new list, which is fetched again.
            game.Restart();
            achievements = AllAchievements.Instance._achievements;
            Assert.Equal(1, achievements[1]._unlockValue);
            Assert.Equal(1, achievements[4]._unlockValue);

            // Reset in the options replaces the achievements list with a new object and clears
            // both unlock and progress values.
            game.Do("click OptionsBtn", "click ResetButton");
            Assert.NotSame(achievements, AllAchievements.Instance._achievements);
            Assert.Equal(0, AllAchievements.Instance._achievements[4]._unlockValue);
            Assert.Equal(0, AllAchievements.Instance._achievements[4]._activatedProperties);
        }
    }

    [Fact]
    public void AfterTheSetNumberOfRunsTheOfferGivesABoostedRunOrWaitsTenMore()
    {
        using (var game = new Game())
        {
            // The first run is entered without the setting-off tap, and is quit straight away.
            game.Do("click PlayBtn", "click PlayBtnFW", "click EasyBtn");
            Assert.DoesNotContain("WatchPenOfferAd", game.Do("click PauseBtn", "click QuitBtn"));
            // Two retries and quits make three finished runs; at the third, the offer shows and
            // its run counter goes back to 0.
            game.Do("click RetryBtn", "click PauseBtn", "click QuitBtn", "click RetryBtn", "click PauseBtn", "click QuitBtn");
            Assert.Contains("WatchPenOfferAd", game.Screen);
            Assert.Equal(0, OfferPopup.Instance.PlayThroughs);

            // Watching the rewarded video closes the offer and stores one boost for the next run.
            game.Do("click WatchPenOfferAd");
            Assert.Contains("Advertisement: rewardedVideo played", game.Output);
            Assert.DoesNotContain("WatchPenOfferAd", game.Screen);
            Assert.Equal(1, GameManager.Instance._boostAmount);
            // The retried run uses up the boost and starts with the penetrating-hammer powerup.
            game.Do("click RetryBtn");
            Assert.True(GameManager.Instance.powerupExists);
            Assert.True(GameManager.Instance.projectilePenetration);
            Assert.Equal(0, GameManager.Instance._boostAmount);

            // The next quit shows the other offer popup; cancelling it closes it and sets the run
            // counter to 10.
            Assert.Contains("CancelSprOfferPopup", game.Do("click PauseBtn", "click QuitBtn"));
            Assert.DoesNotContain("CancelSprOfferPopup", game.Do("click CancelSprOfferPopup"));
            Assert.Equal(10, OfferPopup.Instance.PlayThroughs);
        }
    }
}
