/*
 * Drives the game through its menus with typed commands and checks the printed log: splash timing
 * and skip key, the main menu pages and quit prompt, the options controls, starting each of the
 * four stages, and the final credits. Each Run continues the same game that Play started, so every
 * call in a test depends on the screen the earlier calls left. Some tests set PlayerPrefs or load
 * a scene directly before running commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashShowsTheLogosThenLoadsTheMainMenu()
    {
        Run("wait 13");
        string printed = log.ToString();
        // The splash scene must be logged before the main menu within 13 seconds; if MainMenu were
        // never logged, IndexOf would give -1 and the check would fail.
        Assert.True(printed.IndexOf("[scene] SplashScreen") < printed.IndexOf("[scene] MainMenu"));
    }

    [Fact]
    public void SplashKeyWorksOnlyAfterTheSkipDelay()
    {
        // A Space pressed 2 s in is ignored and no menu appears by 6.5 s; a Space then loads it
        // within 0.1 s, so the skip delay ends between 2 and 6.5 s.
        Assert.DoesNotContain("MainMenu", Run("wait 2\npress Space\nwait 4.5"));
        Assert.Contains("[scene] MainMenu", Run("press Space\nwait 0.1"));
    }

    [Fact]
    public void MainMenuPagesAndQuit()
    {
        Assert.DoesNotContain("[buttons]", Run("wait 13\npress Space\nwait 4"));
        Assert.Contains("[buttons] START | CONTROLS | OPTIONS | CREDITS | QUIT", Run("press Space\nwait 2.5"));
        Assert.Contains("Esc: Pause Game [buttons] Back", Run("click CONTROLS"));
        Assert.Contains("[buttons] START", Run("click Back"));
        Assert.Contains("Developed by", Run("click CREDITS"));
        Assert.Contains("[buttons] START", Run("click Back"));
        Assert.Contains("QUIT GAME? [buttons] Yes | No", Run("click QUIT"));
        Assert.Contains("[buttons] START", Run("click No"));
        Assert.Contains("[quit]", Run("click QUIT\nclick Yes"));
        // Yes on the quit prompt logs [quit] and leaves the game no longer running.
        Assert.False(Game.Running);
    }

    [Fact]
    public void MenuClickPlaysTheClickClip()
    {
        string printed = Run(ToMenu + "\nclick CONTROLS");
        Assert.Contains("[sound] clickSound", printed);
        Assert.DoesNotContain("smallStarSound", printed);
    }

    [Fact]
    public void OptionsVolumeQualityFullscreenAndClearData()
    {
        PlayerPrefs.SetInt("highScore", 40);
        Run(ToMenu + "\nclick OPTIONS");
        // The slider value prints as a percentage with two decimals: 0.5 shows as 50.00.
        Assert.Contains("Master Volume - (50.00)", Run("slide 0.5"));
        Run(string.Join("\n", Enumerable.Repeat("click -", 7)));
        Assert.EndsWith("Graphics Quality - Fastest [buttons] - | + | Fullscreen | Clear Data | Back", LastGui());
        Run(string.Join("\n", Enumerable.Repeat("click +", 7)));
        Assert.Contains("Graphics Quality - Fantastic [buttons]", LastGui());
        Assert.Contains("[screen] fullScreen", Run("click Fullscreen"));
        Assert.Contains("Clear High Score?", Run("click Clear Data"));
        Assert.Contains("Data Cleared!", Run("click Clear"));
        // Clearing data resets the high score seeded above from 40 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void EachStageIsBuiltFromItsGridAndStarts()
    {
        int[][][] grids = { AllLevels.level1, AllLevels.level2, AllLevels.level3, AllLevels.level4 };
        Run(ToMenu);
        for (int n = 1; n <= 4; n++)
        {
            Assert.Contains("[scene] Stage " + n, Run("click START\nclick Stage " + n + "\nwait 0.5"));
            // DynamicObjects gets one child for each nonzero tile in the stage's grid.
            Assert.Equal(grids[n - 1].Sum(row => row.Count(tile => tile != 0)), GameObject.Find("DynamicObjects").transform.childCount);
            Assert.Equal("Stage " + n, Text("GameoverText"));
            Assert.Contains("[sound] stageMusic", Run("wait 2"));
            Assert.False(GameController._instance.disableControls);
            // Pauses, quits to the main menu and waits out its key delay, so the next pass can
            // click START again.
            Run("press Escape\nclick Quit\nclick Yes\nwait 4.5\npress Space\nwait 2.5");
        }
    }

    [Fact]
    public void CreditsScrollThankAndReturnToTheMenu()
    {
        Application.LoadLevel("FinalCredits");
        Assert.Contains("[scene] FinalCredits", Run("wait 3"));
        Run("wait 4.5");
        Assert.True(Pos("Credits").y >= 10);
        Assert.Equal("THANK YOU FOR PLAYING", Text("ThanksText"));
        Assert.Contains("[scene] MainMenu", Run("wait 7"));
    }
}
