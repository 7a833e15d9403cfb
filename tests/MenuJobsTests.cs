/*
 * Checks the menus: the start screen, the buttons, the back-key popups, the fortune wheel, the
 * difficulties, the options and the saved level's title. Each fact builds a fresh Game, some
 * seeded with saved prefs, and drives it with click, key and slide commands. It then asserts on
 * the screen text that names the current menu, game state, texts, images and buttons, on the
 * console Output, and on singleton fields. The difficulty fact builds one Game per case inside its
 * loop, so no state carries over from one difficulty to the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1-5, 12 and 14: the start, the menus, the fortune wheel, the difficulties, the options and the level title.
public class MenuJobsTests
{
    [Fact]
    public void TheGameOpensOnTheMainMenuWithTheNewPlayersTitle()
    {
        using (var game = new Game())
        {
            // A new data folder has no saved level, so the main menu shows the new player's title
            // at level 0.
            Assert.Contains("menu: MainMenu, state: InMenus", game.Screen);
            Assert.Contains("text Menus/MainMenu/MainTitle: Prospect", game.Screen);
            Assert.Contains("text Menus/MainMenu/MainLevel: LVL: 0", game.Screen);
            // with nothing saved, the first level asks the default 100 XP
            Assert.Equal(100, GameManager.Instance._xpReqForLvl);
        }
    }

    [Fact]
    public void TheMainMenuButtonsOpenTheirScreensAchievementsAndUrls()
    {
        using (var game = new Game())
        {
            // not signed in yet: the achievements show once the sign-in is done
            game.Do("click HighScoresBtn");
            // Even before sign-in completes, the first high-scores click prints an achievements
            // line.
            Assert.Contains("Social: achievements:", game.Output);
            Assert.Contains("menu: FortuneWheelScreen", game.Do("click PlayBtn"));
            Assert.Contains("menu: MainMenu", game.Do("click FWBackBtn"));
            Assert.Contains("menu: Options", game.Do("click OptionsBtn"));
            game.Do("click OptionsBackBtn", "click HighScoresBtn");
            // Splitting Output into lines and counting those that start with the achievements
            // prefix shows one line per high-scores click, two in all.
            Assert.Equal(2, game.Output.Split('\n').Count(l => l.StartsWith("Social: achievements:")));

            // Five link buttons on the main menu and five on the difficulty screen each print one
            // OpenURL line, ten altogether.
            game.Do("click FBButton", "click YTButton", "click TButton", "click FTButton", "click IGButton");
            game.Do("click PlayBtn", "click PlayBtnFW", "click FBButtonDif", "click YTButtonDif", "click TButtonDif",
                "click FTButtonDif", "click IGButtonDif");
            var urls = game.Output.Split('\n').Where(l => l.StartsWith("Application.OpenURL")).ToList();
            Assert.Equal(10, urls.Count);
            Assert.Contains("Application.OpenURL: https://www.instagram.com/examplestudio/", urls);
        }
    }

    [Fact]
    public void TheBackKeyShowsEachMenusExitPopupWhichCancelsOrQuits()
    {
        using (var game = new Game())
        {
            // The back key opens the exit popup of whichever menu is showing, and that popup's
            // cancel button closes it.
            Assert.Contains("MainExitPopupText", game.Do("key Cancel"));
            Assert.DoesNotContain("MainExitPopupText", game.Do("click CancelExit"));
            Assert.Contains("OptExitPopupText", game.Do("click OptionsBtn", "key Cancel"));
            // The steps walk from the options through the main menu to the wheel and then the
            // difficulty screen, closing each popup on the way with its own cancel button.
            Assert.Contains("FwExitPopupText", game.Do("click CancelExitOpt", "click OptionsBackBtn", "click PlayBtn", "key Cancel"));
            Assert.Contains("DifExitPopupText", game.Do("click CancelExitFw", "click PlayBtnFW", "key Cancel"));
            // Cancelling never requests a quit; only the exit button on the difficulty popup does.
            Assert.False(Runtime.QuitRequested);

            game.Do("click ExitButtonDif");
            Assert.True(Runtime.QuitRequested);
        }
    }

    [Fact]
    public void TheWheelSpendsASpinAndStopsOnTheWonPowerupWithItsJingleAndPopup()
    {
        using (var game = new Game())
        {
            // Watching the ad gives a spin, for 2 in all, and each spin spends one.
            Assert.Contains("SpinAmount: 2", game.Do("click PlayBtn", "click AdBtn"));
            Assert.Contains("SpinAmount: 1", game.Do("click SpinBtn"));
            var wheel = FortuneWheelNew.Instance;
            // The wheel is given up to 20 s of game time to stop.
            game.WaitUntil(() => !wheel._spinning, 20f);

            // The stored number picks the prize: up to 45 is the penetrating hammer, 46 to 90 the
            // spread, above that the shield. For example, 60 gives Spread and SprPopUp.
            int won = GameManager.Instance._fortunewheelInt;
            string segment = won <= 45 ? "Pene" : won <= 90 ? "Spread" : "Shield";
            string popup = won <= 45 ? "PenPopUp" : won <= 90 ? "SprPopUp" : "FfPopUp";
            var pointer = GameObject.Find("Pointer").transform.position;
            // A ray cast upward from the pointer hits the segment the wheel stopped on, and that
            // segment's tag must name the prize.
            Assert.Equal(segment, Physics2D.Raycast(pointer, Vector2.up).collider.tag);
            Assert.True(MusicManager.instance.fortuneTime || MusicManager.instance.sadTime);
            // One frame after stopping, the prize's popup is added last to the wheel screen's
            // buttons.
            Assert.Contains("buttons: PlayBtnFW, SpinBtn, AdBtn, FWBackBtn, " + popup, game.Do("wait 0.02"));

            Assert.DoesNotContain(popup + ",", game.Do("click " + popup));
        }
    }

    [Fact]
    public void SpinningWithNoSpinsLeftDoesNothing()
    {
        using (var game = new Game())
        {
            // No ad was watched, so there are no spins and the spin button leaves the wheel still
            // and no powerup set.
            game.Do("click PlayBtn", "click SpinBtn", "wait 1");
            Assert.False(FortuneWheelNew.Instance._spinning);
            Assert.False(GameManager.Instance.powerupExists);
            Assert.Contains("SpinAmount: 0", game.Screen);
        }
    }

    [Fact]
    public void EachDifficultyStartsARunWithItsProjectilesSpeedAndBackground()
    {
        // Each case pairs a difficulty button with its projectile count and the background it
        // loads.
        var difficulties = new[] { ("EasyBtn", 9, "tausta1"), ("MediumBtn", 7, "tausta3"), ("HardBtn", 5, "tausta6"), ("UltraBtn", 5, "tausta8") };
        foreach (var (button, projectiles, background) in difficulties)
        {
            using (var game = new Game())
            {
                // The difficulty screen's fortune button goes back to the wheel before the
                // difficulty is chosen.
                Assert.Contains("menu: FortuneWheelScreen", game.Do("click PlayBtn", "click PlayBtnFW", "click DifFortuneBtn"));
                var screen = game.Do("click PlayBtnFW", "click " + button);
                Assert.Contains("menu: InGame, state: Gameplay", screen);
                Assert.Contains("background: " + background, screen);
                Assert.Equal(projectiles, GameManager.Instance.ProjectileCount);
                Assert.Equal(2f, GameManager.Instance.GameSpeed);
                // The viking's scale grows 0.05 per projectile: Easy's 9 gives 1.45 and Hard's 5
                // gives 1.25, compared to three decimals.
                Assert.Equal(1f + 0.05f * projectiles, GameManager.Instance.Player.transform.localScale.x, 3);
            }
        }
    }

    [Fact]
    public void AWonPowerupIsAppliedToTheNextRun()
    {
        using (var game = new Game())
        {
            // An ad spin wins a powerup before any run is started.
            game.Do("click PlayBtn", "click AdBtn", "click SpinBtn");
            game.WaitUntil(() => !FortuneWheelNew.Instance._spinning, 20f);
            int won = GameManager.Instance._fortunewheelInt;
            // The hammer image follows the same number ranges as the wheel's segments.
            string hammer = won <= 45 ? "hammer-penetrator" : won <= 90 ? "hammer-spread" : "hammer";
            Assert.Contains("menu: DifficultySelection", game.Do("click PlayBtnFW"));
            Assert.Contains("image Menus/InGame/Hammer: " + hammer + "\n", game.Do("click EasyBtn"));
            // Winning stores two boosts, and exactly one of the three powerup flags matches the
            // prize.
            Assert.Equal(2, GameManager.Instance._boostAmount);
            Assert.Equal(won <= 45, GameManager.Instance.projectilePenetration);
            Assert.Equal(won > 45 && won <= 90, GameManager.Instance.spreadingProjectiles);
            Assert.Equal(won > 90, PlayerControls.Instance._doubleHealth);
            Assert.Contains("Left 3", game.Do("wait 0.1"));
        }
    }

    [Fact]
    public void OptionsInvertTheControlsAndSaveTheVolumes()
    {
        using (var game = new Game())
        {
            // The invert button switches the options text to Inverted.
            Assert.Contains("InversionText: Inverted", game.Do("click OptionsBtn", "click InvertControlsBtn"));
            // The music slider is set to 0.25 and the effects slider to -20, then the back button
            // leaves the options.
            game.Do("slide MusicSlider 0.25", "slide SfxSlider -20", "click OptionsBackBtn");
            // With controls inverted, the fly indicator on the difficulty screen shows the shoot
            // image.
            Assert.Contains("image flyindicator: shoot", game.Do("click PlayBtn", "click PlayBtnFW"));

            // Restarting over the same data folder reloads the inversion and both volumes from the
            // saved prefs.
            game.Restart();
            Assert.Equal(1, PlayerControls.Instance._invertedControls);
            Assert.Equal(0.25f, MusicManager.instance._volume);
            game.Do("click OptionsBtn");
            Assert.Contains("InversionText: Inverted", game.Screen);
            // Active returns the active slider with this name, so the reopened options show the
            // saved effects value.
            Assert.Equal(-20f, Game.Active<Slider>("SfxSlider").value);
        }
    }

    [Fact]
    public void ASavedLevelShowsItsTitleHelmetAndXpOnEveryMenu()
    {
        // The saved level 35 maps to the Berserker title and the helmet4 image. With these saved
        // XP values the bar fill reads 0.50, and every menu shows the same title.
        using (var game = new Game(new { PlayerLvlPrefs = 35, PlayerXpPrefs = 150, XpReqPrefs = 200, PrevXpReqPrefs = 100 }))
        {
            Assert.Contains("MainTitle: Berserker", game.Screen);
            Assert.Contains("MainLevel: LVL: 35", game.Screen);
            Assert.Contains("image Menus/MainMenu/MainHelmet: helmet4", game.Screen);
            Assert.Contains("image Menus/MainMenu/XpBar: xpbar fill 0.50", game.Screen);
            Assert.Contains("FwTitle: Berserker", game.Do("click PlayBtn"));
            Assert.Contains("DifTitle: Berserker", game.Do("click PlayBtnFW"));
            Assert.Contains("image Menus/DifficultySelection/DifHelmet: helmet4", game.Screen);
            Assert.Contains("OptTitle: Berserker", game.Do("click DifScreenBackBtn", "click FWBackBtn", "click OptionsBtn"));
        }
    }
}
