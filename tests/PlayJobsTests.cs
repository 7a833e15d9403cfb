/*
 * Checks play inside a run: flying, throwing, eating mushrooms, the passing planet, powerup
 * hammers, the pool's reused hammers, inverted controls, berserk, killing aliens, the cloud phase
 * and the pause. Taps at x 300 hold the fly half of the screen and taps at x 1500 throw, unless
 * the controls are inverted. Long waits use Game.WaitUntil, steering each frame with FlyToward or
 * HuntAliens. The checks read singleton fields, pooled objects found through Runtime.All, and the
 * screen text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6-9: playing, berserk, the cloud phase and the pause.
public class PlayJobsTests
{
    [Fact]
    public void TheVikingFliesThrowsScoresAndEatsMushroomsWhileThePlanetComes()
    {
        using (var game = new Game())
        {
            // StartRun ends with the tap that sets the viking off, so startplay is already true
            // here.
            game.StartRun("EasyBtn");
            var player = PlayerControls.Instance.transform;
            Assert.True(GameManager.Instance.startplay);
            // the first run starts below the first cloud score, in the normal phase
            Assert.Equal(2500, GameManager.Instance.CurrentMaxScore);
            Assert.False(GameManager.Instance._onCloud);
            float start = player.position.y;
            // Holding the fly half for 0.4 s must lift the viking more than one unit.
            game.Do("touch 300 540 0.4");
            Assert.True(player.position.y > start + 1f);

            // One throw spends a projectile, 9 to 8, and the scale shrinks to 1 + 0.05 × 8 = 1.4.
            var screen = game.Do("touch 1500 540");
            Assert.Contains("sprite Projectile (Projectile)", screen);
            Assert.Equal(8, GameManager.Instance.ProjectileCount);
            Assert.Equal(1.4f, player.localScale.x, 3);

            // Each frame chases the next mushroom, or height 0 when none is on the screen. Eating
            // the first one restores a projectile, enlarges the viking, speeds the game and
            // scores.
            game.WaitUntil(() => GameMgrPasser.instance._mushroomAmountTotal == 1, 40f,
                () => game.FlyToward(Game.NextMushroomHeight(0f)));
            Assert.Equal(9, GameManager.Instance.ProjectileCount);
            Assert.True(player.localScale.x > 1.4f);
            Assert.True(GameManager.Instance.GameSpeed > 2f);
            Assert.True(GameManager.Instance.PlayerHighScore >= 1);

            // the runes trailing to the next mushroom travel left with it
            Rune rune = null;
            // The assignment inside the condition keeps the first active rune right of x 0 for the
            // checks after the wait.
            game.WaitUntil(() => (rune = Runtime.All<Rune>().FirstOrDefault(r => r.gameObject.activeInHierarchy && r.transform.position.x > 0f)) != null, 20f);
            float x = rune.transform.position.x;
            game.Do("wait 0.1");
            // Within 0.1 s the rune must have moved more than 0.1 units left.
            Assert.True(rune.transform.position.x < x - 0.1f);

            // resting at the bottom of the screen, out of the planet's way; the camera shakes as it comes, then is back
            var camera = CameraShake.instance.transform;
            // The camera's resting position is taken before the planet comes, to compare with it
            // afterwards.
            var place = camera.position;
            // With no input, the viking rests at the bottom while waiting up to 40 s for the
            // planet to turn active with its sound.
            game.WaitUntil(() => AsteroidSccript.Instance.isActiveAndEnabled, 40f);
            Assert.True(AsteroidSccript.Instance._planetSound.isPlaying);
            game.Do("wait 0.1");
            // The camera is moved by the shake while the planet comes, and a second later it is
            // back exactly where it rested.
            Assert.NotEqual(place, camera.position);
            game.Do("wait 1");
            Assert.Equal(place, camera.position);
            Assert.Equal(GameState.Gameplay, GameManager.Instance.CurrentState);
            // The in-game score text shows the high score formatted with "0", that is, rounded to
            // a whole number.
            Assert.Contains("text Menus/InGame/PlayerScore: " + GameManager.Instance.PlayerHighScore.ToString("0"), game.Do("wait 0.02"));
        }
    }

    [Fact]
    public void PowerupsThrowThreeSpreadingHammersOrOnePenetrator()
    {
        // A saved number of 60 with one boost gives the spread powerup, so a single throw shows
        // three spread hammers yet spends only one projectile.
        using (var game = new Game(new { FortuneInt = 60, BoostAmount = 1 }))
        {
            game.StartRun("EasyBtn");
            var screen = game.Do("touch 1500 540");
            Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("sprite HammerSpread")));
            Assert.Equal(8, GameManager.Instance.ProjectileCount);
        }
        // A saved number of 10 falls in the penetrating range, so the throw shows exactly one
        // penetrating hammer.
        using (var game = new Game(new { FortuneInt = 10, BoostAmount = 1 }))
        {
            game.StartRun("EasyBtn");
            var screen = game.Do("touch 1500 540");
            Assert.Single(screen.Split('\n'), l => l.Contains("sprite HammerPene"));
        }
    }

    [Fact]
    public void AHammerThrownAgainFromThePoolAtThePlanetsLevelGetsItsExtraCollider()
    {
        using (var game = new Game())
        {
            game.StartRun("EasyBtn");
            // thrown from the middle of the screen: no extra collider
            game.Do("touch 1500 540");
            // Active finds the one active hammer named Projectile, so the same pooled object can
            // be followed when it is reused.
            var hammer = Game.Active<Projectile>("Projectile");
            Assert.False(hammer._addColliderObject.activeSelf);
            // The hammer leaves the screen and is deactivated back into its pool within 3 s.
            game.WaitUntil(() => !hammer.gameObject.activeSelf, 3f);

            // the same hammer again, thrown from the bottom, where the planet passes
            game.Do("touch 1500 540");
            // The next throw reuses that same hammer. Since the viking has not flown, it now sits
            // below 0.3, where the extra collider is switched on.
            Assert.True(hammer.gameObject.activeSelf);
            Assert.True(PlayerControls.Instance._playerPos.y < 0.3f);
            Assert.True(hammer._addColliderObject.activeSelf);
        }
    }

    [Fact]
    public void InvertedControlsSwapTheHalves()
    {
        using (var game = new Game(new { InvertedControls = 1 }))
        {
            // With inversion the halves swap: the tap at x 1500 sets the run off, and holding it
            // flies without spending a projectile.
            game.Do("click PlayBtn", "click PlayBtnFW", "click EasyBtn", "touch 1500 540");
            var player = PlayerControls.Instance.transform;
            float start = player.position.y;
            game.Do("touch 1500 540 0.4");
            Assert.True(player.position.y > start + 1f);
            Assert.Equal(9, GameManager.Instance.ProjectileCount);

            // The left half now throws, spending one projectile.
            Assert.Contains("sprite Projectile", game.Do("touch 300 540"));
            Assert.Equal(8, GameManager.Instance.ProjectileCount);
        }
        using (var game = new Game(new { InvertedControls = 1, FortuneInt = 60, BoostAmount = 1 }))
        {
            // the won powerup's popup allows no throw: the tap on the throwing half only starts the run
            game.Do("click PlayBtn", "click PlayBtnFW", "click EasyBtn", "touch 300 540");
            // The run has started, and the projectile count is still the full 9.
            Assert.True(GameManager.Instance.startplay);
            Assert.Equal(9, GameManager.Instance.ProjectileCount);
        }
    }

    [Fact]
    public void MoreThanTwentyProjectilesGoBerserkForItsTimeThenBackToThree()
    {
        using (var game = new Game())
        {
            // An Ultra run, left with no input, is given up to 80 s to go berserk.
            game.StartRun("UltraBtn");
            game.WaitUntil(() => GameManager.Instance.CurrentCharacterMode == CharacterMode.Berserk, 80f);
            Assert.True(PlayerControls.Instance._vomitGO.activeSelf);
            Assert.True(CameraShake.instance._shake);
            // While berserk, the viking's top speed is 5; after berserk it goes back to 15.
            Assert.Equal(5f, PlayerControls.Instance._maxVelocity);
            Assert.Equal(1, GameManager.Instance._berserkAmount);

            // Berserk is timed from here; with a precision of 0 its length must round to 12 s of
            // game time.
            float began = Time.time;
            game.WaitUntil(() => GameManager.Instance.CurrentCharacterMode == CharacterMode.Small, 20f);
            Assert.Equal(12f, Time.time - began, 0);
            // After berserk the viking drops to three projectiles and a scale of exactly 1.
            Assert.Equal(3, GameManager.Instance.ProjectileCount);
            Assert.Equal(1f, PlayerControls.Instance.transform.localScale.x);
            Assert.False(PlayerControls.Instance._vomitGO.activeSelf);
            Assert.Equal(15f, PlayerControls.Instance._maxVelocity);

            // the run's clock has passed its first minute
            Assert.Contains("GameTime: 0:1", game.Do("wait 0.02"));
        }
    }

    [Fact]
    public void AHammerThatMeetsAnAlienKillsItCountsTheKillAndRaisesTheMultiplier()
    {
        using (var game = new Game())
        {
            game.StartRun("EasyBtn");
            // The Enemies pool is fetched so the hit alien can be looked for among its despawned
            // objects.
            var pool = PoolManager.SpawnPools["Enemies"];
            (Alien, float)[] before = null;
            // Each frame first records the active aliens and their x, then hunts. When the kill
            // lands, that record still holds the positions from just before the killing frame.
            game.WaitUntil(() => FortuneWheelNew.Instance._dm._killedEnemiesAmount == 1, 30f, () =>
            {
                before = Runtime.All<Alien>().Where(a => a.gameObject.activeSelf).Select(a => (a, a.transform.position.x)).ToArray();
                game.HuntAliens();
            });
            Assert.Equal(1 + 8, GameManager.Instance.PlayerMultiplier);
            // the alien hit is back in its pool, unless the spawner has already sent it in again from the right
            var hit = Assert.Single(before, a => !a.Item1.gameObject.activeSelf || a.Item1.transform.position.x > a.Item2 + 1f).Item1;
            // A hit alien that is active again must have been sent back in from x 14 or further
            // right.
            Assert.True(hit.gameObject.activeSelf ? hit.transform.position.x >= 14f : !pool.DespawnedObjects.Contains(hit.transform));

            game.Do("click PauseBtn", "click QuitBtn");
            // Quitting saves the kill count, which must be exactly 1.
            Assert.Equal(1, PlayerPrefs.GetInt("KilledEnemies"));
        }
    }

    [Fact]
    public void PassingTheCloudScoreBringsTheCloudNewBackgroundsZoomAndMoreLanesAndEndsThePowerups()
    {
        // The run starts with the spread powerup from the saved prefs, and hunts aliens for up to
        // 120 s until the cloud phase begins.
        using (var game = new Game(new { FortuneInt = 60, BoostAmount = 1 }))
        {
            game.StartRun("EasyBtn");
            Assert.True(GameManager.Instance.spreadingProjectiles);
            game.WaitUntil(() => GameManager.Instance._onCloud, 120f, () => game.HuntAliens());
            Assert.Contains("sprite TransitionCloud", game.Do("wait 0.02"));

            // The cloud phase must end within 30 s; 1.1 s more lets the new backgrounds load.
            game.WaitUntil(() => !GameManager.Instance._onCloud, 30f);
            Assert.Contains("background: tausta2, fog2, 2fog2", game.Do("wait 1.1"));
            // After the cloud, the camera zooms out to size 6 and the spawner has six lanes, each
            // with a spawn location. The powerup has ended, and the next cloud score becomes the
            // run's target.
            Assert.Equal(6f, Camera.main.orthographicSize, 1);
            Assert.Equal(6, TelvalioSpawner.Instance.numberOfLanes);
            Assert.Equal(6, TelvalioSpawner.Instance.spawnLocations.Count);
            Assert.False(GameManager.Instance.spreadingProjectiles);
            Assert.Equal(Parallax.Instance.scoresForCloud[1], GameManager.Instance.CurrentMaxScore);
        }
    }

    [Fact]
    public void PauseStopsTheGameAndResumesAndTheBackgroundPausesToo()
    {
        using (var game = new Game())
        {
            game.StartRun("EasyBtn");
            // Pausing swaps the pause icon for the play icon and shows the quit button.
            var screen = game.Do("click PauseBtn");
            Assert.Contains("state: Pause", screen);
            Assert.Contains("image Menus/InGame/PauseBtn: button-ingame-play", screen);
            Assert.Contains("QuitBtn", screen);
            var position = PlayerControls.Instance.transform.position;
            double score = GameManager.Instance.PlayerHighScore;
            game.Do("wait 1");
            // A second while paused moves neither the viking nor the score.
            Assert.Equal(position, PlayerControls.Instance.transform.position);
            Assert.Equal(score, GameManager.Instance.PlayerHighScore);

            // The in-game invert button changes the same inversion field that the options use.
            Assert.Contains("IGInversionText: Inverted", game.Do("click IGInvertControlsBtn"));
            Assert.Equal(1, PlayerControls.Instance._invertedControls);

            screen = game.Do("click PauseBtn");
            Assert.Contains("state: Gameplay", screen);
            Assert.Contains("image Menus/InGame/PauseBtn: button-ingame-pause", screen);
            Assert.DoesNotContain("QuitBtn", screen);

            // Sending the app to the background pauses the run, and coming back leaves it paused,
            // still showing the play icon.
            Assert.Contains("state: Pause", game.Do("background on"));
            Assert.Contains("image Menus/InGame/PauseBtn: button-ingame-play", game.Do("background off"));
        }
    }
}
