/*
 * Plays stage 1, and stages 2 and 4 where needed, with held keys, jumps, mouse aiming, the wheel
 * and shots, then checks positions, texts, sounds, scores and scene loads. Commands are timed, so
 * the positions and scores asserted here rest on the game's speeds and the stage layouts, with
 * ranges and decimal precisions allowing for frame steps. Aim turns a world point into the mouse
 * coordinates that ScreenToWorldPoint maps back to it, so the tractor tests can target the box and
 * points around the player.
 */
using UnityEngine;
using Xunit;

public class StageTests : Play
{
    /// <summary>Over the box, past the small and the big star, then over the spikes.</summary>
    const string PastSpikes = "hold D 1.5\npress Space\nhold D 1.5\nhold D 1.9\npress Space\nhold D 1.4";

    /// <summary>The pointer at a world point, through the main camera.</summary>
    static void Aim(Vector3 world)
    {
        Vector3 cam = Camera.main.transform.position;
        // Inverts ScreenToWorldPoint for a 1024 x 768 screen: the view is 5 units each way
        // vertically and 5 * 1024 / 768 ≈ 6.67 horizontally, so 0.15 is 1 / 6.67; a point 2 right
        // and 5 above the camera gives x (0.3 + 1) * 512 = 665.6 and y (1 + 1) * 384 = 768.
        Game.Command($"mouse {((world.x - cam.x) * 0.15f + 1) * 512} {((world.y - cam.y) / 5 + 1) * 384}");
    }

    [Fact]
    public void MovingJumpingAndTheCamera()
    {
        ToStage(1);
        float camX = Pos("Main Camera").x;
        Run("hold A 2");
        // From the start near x -4.2, two seconds left end near -6 and three seconds right near
        // -1.9, with the camera following to the right.
        Assert.InRange(Pos("Player").x, -6.1f, -5.9f);
        Run("hold D 3");
        Assert.InRange(Pos("Player").x, -2f, -1.85f);
        Assert.True(Pos("Main Camera").x > camX);
        Assert.Contains("[sound] jumpSound", Run("press Space\nwait 0.3"));
        Assert.True(Pos("Player").y > 1);
        // The first jump plays its sound and climbs above y 1; a second press in the air plays no
        // sound and the player stays below 2.2.
        Assert.DoesNotContain("jumpSound", Run("press Space\nwait 0.3"));
        Assert.True(Pos("Player").y < 2.2f);
        Run("wait 1");
        float camY = Pos("Main Camera").y;
        Run("hold S 1");
        // Holding S lowers the camera by over half a unit, the look-down that the hint text names.
        Assert.True(Pos("Main Camera").y < camY - 0.5f);
        GameObject.Find("Main Camera").GetComponent<CameraBehaviour>().player = null;
        // With its player cleared, the camera script must keep running without an error, which Run
        // asserts.
        Run("hold S 0.1");
    }

    [Fact]
    public void StarsScoreCountUpAndSaveTheHighScore()
    {
        ToStage(1);
        Assert.Contains("[sound] smallStarSound", Run("hold D 1.5\npress Space\nhold D 1.5"));
        Run("wait 0.5");
        Assert.Equal("20", Text("ScoreText"));
        // Steps 20 ms at a time, at most 120 times (2.4 s), and stops on the frame the big star
        // sound is logged, so the checks below see the pickup moment: the restart point has
        // already moved and the score is still counting from 20 toward 70.
        for (int frame = 0; frame < 120 && !Run("hold D 0.02").Contains("[sound] bigStarSound"); frame++) { }
        Assert.Equal(new Vector3(5, -0.5f, 0), GameController._instance.restartPoint);
        Assert.InRange(int.Parse(Text("ScoreText")), 21, 69);
        Run("wait 0.5");
        Assert.Equal("70", Text("ScoreText"));
        Assert.Equal(70, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void SpikesSendThePlayerBackToTheRestartPoint()
    {
        ToStage(1);
        string printed = Run("hold D 1.5\npress Space\nhold D 1.5\nhold D 3");
        // Carriage returns are removed so the check holds whether the log ends lines with \n or
        // \r\n; the hit print must be followed at once by the death sound.
        Assert.Contains("[print] hit\n[sound] deathSFX", printed.Replace("\r", ""));
        Assert.InRange(Pos("Player").x, 5, 6.2f);
        Assert.True(GameController._instance.disableControls);
        // Controls stay disabled through the pan back, which logs panSFX within 1.2 s, and return
        // a second later.
        Assert.Contains("[sound] panSFX", Run("wait 1.2"));
        Assert.True(GameController._instance.disableControls);
        Run("wait 1");
        Assert.False(GameController._instance.disableControls);
    }

    [Fact]
    public void HintShowsWhileThePlayerStandsAtTheSign()
    {
        ToStage(1);
        Assert.Equal("Press S to look down.", Text("HintText"));
        Assert.Equal(1, GameObject.Find("HintText").guiText.color.a, 2);
        Run("hold D 1\nwait 1");
        // The hint starts fully visible and has faded to alpha 0 a second after the player walks
        // off the sign.
        Assert.Equal(0, GameObject.Find("HintText").guiText.color.a, 2);
    }

    [Fact]
    public void TractorHooksMovesTurnsAndReleasesTheBox()
    {
        ToStage(1);
        GameObject box = GameObject.Find("Box(Clone)"), tractor = GameObject.Find("tractor");
        Aim(box.transform.position);
        Assert.Contains("[sound] hookSound", Run("shoot\nwait 1.5"));
        // A hooked box follows the tractor's x to three decimals, both right after hooking and
        // while the player walks.
        Assert.Equal(tractor.transform.position.x, box.transform.position.x, 3);
        Aim(Pos("Player") + new Vector3(3, 0.5f, 0));
        Run("hold D 1");
        Assert.Equal(tractor.transform.position.x, box.transform.position.x, 3);
        float reach = box.transform.position.x - Pos("Player").x;
        Run("wheel 1 0.3");
        // Wheel input pushes the box more than 0.5 further from the player.
        Assert.True(box.transform.position.x - Pos("Player").x > reach + 0.5f);
        Run("hold Q 1");
        // Holding Q turns the box more than 40 degrees relative to the tractor line.
        Assert.True(box.transform.rotation.eulerAngles.z - GameObject.Find("tractorLine").transform.rotation.eulerAngles.z > 40);
        Assert.Contains("[sound] releaseSound", Run("shoot\nwait 1.5"));
        // After release the box is on layer 10 and has settled at y -0.5.
        Assert.Equal(10, box.layer);
        Assert.Equal(-0.5f, box.transform.position.y, 2);
    }

    [Fact]
    public void ReleaseIsRefusedWhileTheBoxOverlapsTheFloor()
    {
        ToStage(1);
        GameObject box = GameObject.Find("Box(Clone)");
        Aim(box.transform.position);
        Run("shoot\nwait 1.5");
        Aim(Pos("Player") + new Vector3(0, -3, 0));
        // Aiming 3 below the player puts the box into the floor, so a shot plays the error sound
        // and the box stays on layer 0 at the tractor's height.
        Assert.Contains("[sound] errorSound", Run("wait 0.5\nshoot\nwait 0.5"));
        Assert.Equal(0, box.layer);
        Assert.Equal(Pos("tractor").y, box.transform.position.y, 3);
    }

    [Fact]
    public void BoxDroppedPastTheStageEdgeComesBack()
    {
        ToStage(1);
        GameObject box = GameObject.Find("Box(Clone)");
        Vector3 start = box.transform.position;
        Aim(start);
        Run("shoot\nwait 1.5\nhold A 3");
        Aim(Pos("Player") + new Vector3(-4, 0, 0));
        Run("wheel 1 0.5\nwait 0.5\nshoot\nwait 1");
        // Carried left, extended and dropped, the box falls below y -3, then 1.5 s later is back
        // exactly at its start position.
        Assert.True(box.transform.position.y < -3);
        Run("wait 1.5");
        Assert.Equal(start, box.transform.position);
    }

    [Fact]
    public void PauseFreezesPlayAndItsMenusWork()
    {
        ToStage(1);
        Assert.Contains("Game Paused [buttons] Resume | Restart | Options | Quit", Run("press Escape"));
        Run("hold D 1");
        // While paused, holding right leaves the player at the start x of -4.2.
        Assert.Equal(-4.2f, Pos("Player").x, 2);
        Run("click Options");
        Assert.Contains("Master Volume - (20.00)", Run("slide 0.2"));
        Run(string.Join("\n", System.Linq.Enumerable.Repeat("click -", 7)));
        Assert.Contains("Graphics Quality - Fastest", LastGui());
        Assert.Contains("[screen] fullScreen", Run("click Fullscreen"));
        Assert.Contains("Game Paused [buttons] Resume", Run("click Back"));
        Run("click Resume\nhold D 0.5");
        Assert.True(Pos("Player").x > -3.5f);
        // F2 alone also logs a fullscreen change during play.
        Assert.Contains("[screen] fullScreen", Run("press F2"));
        Assert.Contains("Restart Stage? [buttons] Yes | No", Run("press Escape\nclick Restart"));
        Assert.Contains("[scene] Stage 1", Run("click Yes\nwait 3"));
        Assert.Equal(-4.2f, Pos("Player").x, 2);
        Assert.Contains("QUIT TO MAIN? [buttons] Yes | No", Run("press Escape\nclick Quit"));
        Assert.Contains("[scene] MainMenu", Run("click Yes\nwait 0.1"));
        Assert.Contains("[buttons] START", Run("wait 4.5\npress Space\nwait 2.5"));
    }

    [Fact]
    public void DoorEndsTheStageWithItsBonusAndMenu()
    {
        ToStage(1);
        Run(PastSpikes + "\nhold D 5");
        // PastSpikes and five more seconds right end at the door, near x 19.
        Assert.InRange(Pos("Player").x, 18.9f, 19.2f);
        string printed = Run("press Space\nwait 2");
        Assert.Contains("[sound] portalSound", printed);
        Assert.Contains("Stage Completed New Hi-Score: 102 [buttons] Next Stage | Retry Stage | Return to Main", printed);
        // The total is 20 + 50 from the stars, as the star test shows, 20 more, and 4 × 3 with no
        // deaths: 102, the figure the menu shows as the new high score.
        Assert.Equal(20 + 50 + 20 + 4 * 3, GameController.newScore);
        Assert.Contains("[scene] Stage 2", Run("click Next Stage\nwait 3.5"));
        Run(PastSpikes + "\nhold D 5\npress Space\nwait 2");
        Assert.Contains("Restart Stage? [buttons] Yes | No", Run("click Retry Stage"));
        Assert.Contains("[scene] Stage 2", Run("click Yes\nwait 3.5"));
        // Retry restarts stage 2 with the running score reset to 0.
        Assert.Equal(0, GameController.newScore);
        Run(PastSpikes + "\nhold D 5\npress Space\nwait 2");
        Assert.Contains("QUIT TO MAIN? [buttons] Yes | No", Run("click Return to Main"));
        Assert.Contains("[scene] MainMenu", Run("click Yes\nwait 0.1"));
    }

    [Fact]
    public void DeathsTakeFromTheDoorBonus()
    {
        ToStage(1);
        // Runs into the spikes once, waits out the respawn, then jumps them from the restart point
        // and walks on to the door.
        Run("hold D 1.5\npress Space\nhold D 1.5\nhold D 3\nwait 2.5\nhold D 0.7\npress Space\nhold D 1.4\nhold D 5\npress Space\nwait 0.5");
        // One death lowers the last term to 4 × (3 − 1), so the total is 98 instead of 102.
        Assert.Equal(20 + 50 + 20 + 4 * (3 - 1), GameController.newScore);
    }

    [Fact]
    public void LastStageFadesOutToTheCredits()
    {
        ToStage(4);
        string printed = Run(PastSpikes + "\nhold D 6\npress Space\nwait 1.9");
        // Stage 4's door offers no Next Stage; instead the Fade object's alpha passes 0.9 within
        // 1.9 s and the credits load within the next 0.5 s.
        Assert.DoesNotContain("Next Stage", printed);
        Assert.True(GameObject.Find("Fade").renderer.material.color.a > 0.9f);
        Assert.Contains("[scene] FinalCredits", Run("wait 0.5"));
    }
}
