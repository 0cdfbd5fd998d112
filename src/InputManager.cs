/*
 * Reads per-player input by prefixing axis and button names with the enum name, so the input
 * settings need entries such as Player1Horizontal or Player2Dash.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public enum PlayerNumber
	{
        Player1 = 1, Player2 = 2
	}

    public Vector2 CalculateNormalizedMovementVector (PlayerNumber playerNumber)
    {
        float xRawVelocity = Input.GetAxisRaw(playerNumber.ToString() + "Horizontal");
        Vector2 velocity = new Vector2(xRawVelocity, 0);
        // Normalizing a purely horizontal vector turns any nonzero axis value into -1 or 1 and
        // leaves zero as zero.
        return velocity.normalized;
    }

    public bool AttackHeld (PlayerNumber playerNumber)
    {
        if (Input.GetButton(playerNumber.ToString() + "Attack"))
        {
            return true;
        }
        return false;
    }

    public bool DashHeld (PlayerNumber playerNumber)
    {
        if (Input.GetButton(playerNumber.ToString() + "Dash"))
        {
            return true;
        }
        return false;
    }

    public int GetWeaponDirection (PlayerNumber playerNumber)
    {
        // The cast truncates toward zero, so a partial tilt gives 0.
        int rawYAxis = (int)Input.GetAxisRaw(playerNumber.ToString() + "Vertical");
        return rawYAxis;
    }
}
