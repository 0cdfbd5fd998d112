using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes as a player would.
/// </summary>
internal static class Play
{
    /// <summary>
    /// Holds those inputs, and no others, for that many frames.
    /// </summary>
    public static void Hold(int frames, params (string name, float value)[] inputs)
    {
        Host.ReleaseInput();
        foreach ((string name, float value) in inputs)
        {
            Host.SetInput(name, value);
        }
        Host.Step(frames);
    }

    /// <summary>
    /// Puts Player2 at that x, then Player1 picks the guard, presses attack and releases it.
    /// </summary>
    public static void Thrust(float player2X, float guard)
    {
        Scenes.Player2.transform.position = new Vector3(player2X, 0, 0);
        Hold(1, ("Player1Vertical", guard));
        Hold(1, ("Player1Vertical", guard), ("Player1Attack", 1));
        Hold(1);
    }

    public static float X(CharacterMotor fighter)
    {
        return fighter.transform.position.x;
    }

    public static bool Sliding(CharacterMotor fighter)
    {
        return fighter.lowerBodyAnim.GetComponent<Animator>().GetBool("isSliding");
    }
}
