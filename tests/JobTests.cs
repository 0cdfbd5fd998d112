/*
 * Checks the game's behaviour end to end on the scenes that Scenes builds, stepping the host frame
 * by frame at Time's fixed 1/60 s. Each test begins with Scenes.Open, which destroys all objects
 * and resets the scores, so no test relies on objects left by another. Inputs are held through
 * Play, and results are read back from positions, animator flags, scores, markers and the scene
 * name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scenes as the example builds them.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuPlayLoadsTheArenaAndQuitEndsTheRun()
    {
        Scenes.Open("Menu");
        Scenes.Buttons["Play"]();
        // One step is enough for the Arena to be built after the click.
        Host.Step(1);
        Assert.Equal("Arena", Scenes.Current);
        Assert.NotNull(GameObject.Find("Player1"));
        Assert.NotNull(GameObject.Find("Player2"));

        Scenes.Open("Menu");
        // Quit needs no step: QuitCalled is already true right after the click.
        Scenes.Buttons["Quit"]();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void WalkMovesAtMoveSpeedAndSlides()
    {
        Scenes.Open("Arena");
        // 30 frames at 1/60 s is 0.5 s, and at moveSpeed 3 that is 1.5 units, taking Player1 from
        // -3 to -1.5.
        Play.Hold(30, ("Player1Horizontal", 1));
        Assert.Equal(-1.5f, Play.X(Scenes.Player1), 3);
        Assert.True(Play.Sliding(Scenes.Player1));

        // With nothing held for 10 frames the position stays put and the sliding flag clears.
        Play.Hold(10);
        Assert.Equal(-1.5f, Play.X(Scenes.Player1), 3);
        Assert.False(Play.Sliding(Scenes.Player1));
    }

    [Fact]
    public void GuardFollowsVerticalUnlessAttackIsHeld()
    {
        Scenes.Open("Arena");
        WeaponController weapon = Scenes.Player1.GetComponent<WeaponController>();
        Play.Hold(1, ("Player1Vertical", 1));
        Assert.Equal(1, weapon.GetWeaponDirection());
        Play.Hold(1, ("Player1Vertical", -1));
        Assert.Equal(-1, weapon.GetWeaponDirection());

        // While Attack is held, pushing Vertical up for 5 frames leaves the guard at the -1 of the
        // frame before.
        Play.Hold(5, ("Player1Vertical", 1), ("Player1Attack", 1));
        Assert.Equal(-1, weapon.GetWeaponDirection());
    }

    [Fact]
    public void DashGoesAwayByDefaultAndForwardWhenHeldTowardTheOpponent()
    {
        Scenes.Open("Arena");
        // Dash alone moves Player1 left, away from Player2 at 3, from -3 to beyond -5.5.
        Play.Hold(30, ("Player1Dash", 1));
        Assert.True(Play.X(Scenes.Player1) < -5.5f);

        Play.Hold(1);
        float start = Play.X(Scenes.Player1);
        Play.Hold(25, ("Player1Dash", 1), ("Player1Horizontal", 1));
        // Walking alone would cover 1.25.
        Assert.True(Play.X(Scenes.Player1) - start > 2.5f);
    }

    [Fact]
    public void ThrustIntoAnotherGuardScoresAndReloadsTheArena()
    {
        Scenes.Open("Arena");
        CharacterMotor hit = Scenes.Player2;
        Play.Thrust(-1.8f, 1);
        Play.Hold(10);
        // Ten frames after the thrust, Player1 has the point and the struck Player2 is deactivated
        // but not yet destroyed.
        Assert.Equal(1, GM.GetPlayerScore(1));
        Assert.False(hit.gameObject.activeSelf);

        Play.Hold(60);
        // This uses UnityEngine.Object's ==, which counts a destroyed object as null. Assert.Null
        // would fail here, because the reference itself is not null.
        Assert.True(hit == null);
        // Scenes.Player2 now refers to the fighter of the rebuilt Arena, and exactly one of
        // Player1's markers is lit for the single point.
        Assert.True(Scenes.Player2.gameObject.activeSelf);
        Assert.True(Scenes.Ui.player1Score[0].activeSelf);
        Assert.False(Scenes.Ui.player1Score[1].activeSelf);
    }

    [Fact]
    public void FourthPointWinsAndMenuClearsTheScores()
    {
        Scenes.Open("Arena");
        // Starting from 3, the thrust makes Player1's fourth point.
        GM.AddPlayerScore(1, 3);
        Play.Thrust(-1.8f, 1);
        Play.Hold(70);
        Assert.Equal("Player1Win", Scenes.Current);
        Assert.True(BattleMusicController.Instance == null);

        Scenes.Buttons["Menu"]();
        Host.Step(1);
        Assert.Equal("Menu", Scenes.Current);
        // Clicking Menu and stepping once brings the score back to 0 without going through
        // Scenes.Open.
        Assert.Equal(0, GM.GetPlayerScore(1));
    }

    [Fact]
    public void CameraMovesTowardTheMidpointAndSizesToTheDistance()
    {
        Scenes.Open("Arena");
        // Player1 stays at -3, so the fighters are 4 apart with their midpoint at -1.
        Scenes.Player2.transform.position = new Vector3(1, 0, 0);
        Host.Step(1);
        // After one frame the camera has only begun moving from 0 toward -1.
        Assert.InRange(Scenes.Camera.transform.position.x, -0.5f, -0.01f);
        Assert.Equal(2, Scenes.Camera.orthographicSize, 3);

        Host.Step(120);
        // After 120 more frames it sits at the midpoint to two decimal places.
        Assert.Equal(-1, Scenes.Camera.transform.position.x, 2);
    }

    [Fact]
    public void BattleMusicOutlivesReloadsButNotAWin()
    {
        Scenes.Open("Arena");
        BattleMusicController first = BattleMusicController.Instance;
        Assert.True(first != null);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Arena");
        // Across the reload the first controller stays as Instance, while the controller the
        // rebuilt Arena created, now in Scenes.Music, compares equal to null.
        Host.Step(2);
        Assert.Same(first, BattleMusicController.Instance);
        Assert.True(Scenes.Music == null);

        GM.AddPlayerScore(1, 3);
        Play.Thrust(-1.8f, 1);
        Play.Hold(70);
        Scenes.Buttons["Menu"]();
        Host.Step(1);
        Scenes.Buttons["Play"]();
        Host.Step(1);
        // After a win and a fresh trip from Menu to Arena, the new Arena's controller is live and
        // is the Instance.
        Assert.True(Scenes.Music != null);
        Assert.Same(Scenes.Music, BattleMusicController.Instance);
    }
}
