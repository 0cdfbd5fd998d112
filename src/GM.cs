/*
 * Holds per-scene arena limits and two static score counters that outlive scene loads. Static
 * methods keyed by player number read and change the counters.
 */
using UnityEngine;

public class GM : MonoBehaviour
{

    public float maxDistance;
    public float leftBounds;
    public float rightBounds;
    public float bottomBounds;

    private static int player1Score = 0;
    private static int player2Score = 0;

	public static int GetPlayerScore(int playerNumber)
	{
        // Any number other than 1 is treated as player 2.
        if(playerNumber == 1)
        {
            return player1Score;
        }
        else
        {
            return player2Score;
        }
	}

	public static void AddPlayerScore(int playerNumber, int score)
	{
        if (playerNumber == 1)
        {
            player1Score += score;
        }
        else
        {
            player2Score += score;
        }
	}

	public static void ResetPlayerScores()
	{
        player1Score = 0;
        player2Score = 0;
	}
}
