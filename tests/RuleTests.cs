using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Theory]
    [InlineData(-1.8f)] // in reach with the same guard: a clash
    [InlineData(-2.7f)] // within failDistance: a whiff
    public void ClashAndWhiffPushBothFightersBack(float player2X)
    {
        Scenes.Open("Arena");
        Play.Thrust(player2X, 0);
        Play.Hold(30);
        Assert.True(Play.X(Scenes.Player1) < -3.2f);
        Assert.True(Play.X(Scenes.Player2) > player2X + 0.2f);
        Assert.Equal(0, GM.GetPlayerScore(1));
    }

    [Fact]
    public void ThrustEndingOutOfReachDoesNothing()
    {
        Scenes.Open("Arena");
        Play.Thrust(3, 1);
        Play.Hold(30);
        Assert.Equal(0, GM.GetPlayerScore(1));
        Assert.Equal(3, Play.X(Scenes.Player2), 3);
        Assert.True(Scenes.Player2.gameObject.activeSelf);
    }

    [Fact]
    public void AttackStaysLockedForAttackTimerAfterAStepBack()
    {
        Scenes.Open("Arena");
        Play.Thrust(-2.7f, 0);
        Play.Hold(20, ("Player1Attack", 1));
        Assert.False(Scenes.Player1.isAttackHeld);
        Play.Hold(12, ("Player1Attack", 1));
        Assert.True(Scenes.Player1.isAttackHeld);
    }

    [Fact]
    public void DashFiresOncePerPressAndNotDuringAnAttack()
    {
        Scenes.Open("Arena");
        // Room to dash on to the edge, were it to fire again while held.
        Scenes.Player2.transform.position = new Vector3(0, 0, 0);
        Play.Hold(60, ("Player1Dash", 1));
        Assert.InRange(Play.X(Scenes.Player1), -6.2f, -5.6f);

        Play.Hold(1, ("Player1Attack", 1));
        Play.Hold(15);
        float duringThrust = Play.X(Scenes.Player1);
        // Pressed late in the thrust, a dash would still be running after it.
        Play.Hold(30, ("Player1Dash", 1));
        Assert.True(Play.X(Scenes.Player1) >= duringThrust);
    }

    [Theory]
    [InlineData(-2f, 1f, -2.3f, -2.1f)]     // at the opponent
    [InlineData(0f, -1f, -8.001f, -7.9f)]   // at the left edge
    [InlineData(3f, -1f, -7.001f, -6.9f)]   // at maxDistance
    public void WalkingStops(float player2X, float direction, float low, float high)
    {
        Scenes.Open("Arena");
        Scenes.Player2.transform.position = new Vector3(player2X, 0, 0);
        // Off the origin line: a blocked step keeps the height and depth.
        Scenes.Player1.transform.position = new Vector3(-3, 0.5f, 1);
        Play.Hold(120, ("Player1Horizontal", direction));
        Assert.InRange(Play.X(Scenes.Player1), low, high);
        Assert.Equal(0.5f, Scenes.Player1.transform.position.y);
        Assert.Equal(1, Scenes.Player1.transform.position.z);
    }

    [Fact]
    public void CameraStaysInBoundsUnderMaxSizeAndOnTheFloor()
    {
        Scenes.Open("Arena");
        // 11 apart: the size would be 5.5, and the view would pass the left edge.
        Scenes.Player1.transform.position = new Vector3(-8, 0, 0);
        Host.Step(60);
        Assert.Equal(5, Scenes.Camera.orthographicSize, 3);
        Assert.Equal(-1, Scenes.Camera.transform.position.x, 3);
        Assert.Equal(4, Scenes.Camera.transform.position.y, 3);
    }
}
