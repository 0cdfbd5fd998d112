/*
 * Resolves sword strikes between two players. The motor calls StartAttack when attack is released;
 * if the players are not too close, a coroutine waits out the start delay, then checks reach and
 * weapon heights to decide a kill, a clash or a miss. A kill adds a point and loads the next scene
 * after a delay, while clashes and misses push both players back. Weapon height is sampled every
 * frame until an attack begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponController : MonoBehaviour
{

    // Player number associated as which controls to use/check
    private InputManager.PlayerNumber playerNumber;

    [Header("Input Manager")]
    [SerializeField]
    private InputManager inputManager;

    // Weapon transform to get weapon position
    [Header("Weapon")]
    [Space(3)]
    [SerializeField]
    private Transform weaponTransform;

    // Manages weapon controls
    [Header("Weapon Controls")]
    [Space(3)]
    [SerializeField]
    private float startDelay;

    // Keep variables for the opponent
    [Header("Opponent")]
    [Space(3)]
    [SerializeField]
    private GameObject opponent;
    /// <summary>
    /// This is the minimum horizontal gap needed to attack; at or below it a swing counts as a
    /// miss.
    /// </summary>
    [SerializeField]
    private float failDistance;
    private WeaponController opponentWeaponController;
    private CharacterMotor charMotor;
    private CharacterMotor opponentCharMotor;
    /// <summary>
    /// True while the Attack coroutine runs, which freezes weaponDirection.
    /// </summary>
    private bool attacking;

    // Tell where the weapon direction is
    private int weaponDirection;

    private AudioSource aus;
    public AudioClip[] swordSwingAudio;
    public AudioClip[] swordClashAudio;
    public AudioClip[] swordWhiffAudio;
    public AudioClip[] swordKillAudio;

    /// <summary>
    /// Set once a kill is scored, so no further attacks or wins start before the scene changes.
    /// </summary>
    private bool endingMatch;

    public float matchEndDelay;

    void Start()
    {
        opponentWeaponController = opponent.GetComponent<WeaponController>();
        opponentCharMotor = opponent.GetComponent<CharacterMotor>();
        charMotor = GetComponent<CharacterMotor>();
        // The player number is copied from the motor on this object.
        playerNumber = charMotor.GetPlayerNumber();
        aus = GetComponent<AudioSource>();
        endingMatch = false;
    }

    /// <summary>
    /// While attack is held or a swing runs, the last sampled height is kept, so the height in play
    /// is the one at the moment attack was pressed.
    /// </summary>
    void Update()
    {
        // If the player is not attacking, track the weapon direction
        if (!attacking && !charMotor.isAttackHeld)
        {
            // Get the weapon direction in the y-axis
            weaponDirection = inputManager.GetWeaponDirection(playerNumber);
        }


    }

    // Gets the weapon direction
    // 1 means up
    // 0 means middle
    // -1 means down
    public int GetWeaponDirection()
    {
        return weaponDirection;
    }

    /// <summary>
    /// Returns true only when the swing coroutine starts. A too-close swing whiffs, pushes both
    /// players back and returns false, as does any call once the match is ending.
    /// </summary>
    public bool StartAttack()
    {
        if(!endingMatch)
        {
            if (Mathf.Abs(transform.position.x - opponent.transform.position.x) > failDistance)
            {
                StartCoroutine(Attack());
                return true;
            }
			else
			{
                aus.PlayOneShot(swordWhiffAudio[Random.Range(0, swordWhiffAudio.Length)]);
                CauseStepBack();
                return false;
			}
        }
		else
		{
            return false;
		}
        
    }

    IEnumerator Attack ()
    {
        attacking = true;

        // Wait for a start delay
        yield return new WaitForSeconds(startDelay);

        aus.PlayOneShot(swordSwingAudio[Random.Range(0, swordSwingAudio.Length)]);

        // Check whether the attack is out of the fail distance and within reach
        if (Mathf.Abs(transform.position.x - opponent.transform.position.x) > failDistance)
        {
            // Reach is the current gap between this player and its own weapon transform. Beyond
            // failDistance but out of reach, only the swing sound plays.
            if (Mathf.Abs(transform.position.x - opponent.transform.position.x) <= Mathf.Abs(transform.position.x - weaponTransform.position.x))
            {
                // Different heights kill and matching heights clash; up against middle (1 vs 0)
                // wins, up against up is parried.
                if (weaponDirection != opponentWeaponController.GetWeaponDirection())
                {
                    aus.PlayOneShot(swordKillAudio[Random.Range(0, swordKillAudio.Length)]);
                    WinMatch();
                }
                else
                {
                    aus.PlayOneShot(swordClashAudio[Random.Range(0, swordClashAudio.Length)]);
                    CauseStepBack();
                }
            }
        }
        else
        {
            aus.PlayOneShot(swordWhiffAudio[Random.Range(0, swordWhiffAudio.Length)]);
            CauseStepBack();
        }

        attacking = false;
    }

    private void CauseStepBack()
    {
        charMotor.StepBack();
        opponentCharMotor.StepBack();
    }

    private void WinMatch()
    {
        if (!endingMatch)
        {
            GM.AddPlayerScore((int)playerNumber, 1);
            opponent.SetActive(false);
            StartCoroutine(EndMatch());
            endingMatch = true;
        }
    }

    IEnumerator EndMatch()
    {
        yield return new WaitForSeconds(matchEndDelay);

        // A player needs more than three points, that is four, to win; otherwise the arena reloads
        // for another round.
        if(GM.GetPlayerScore(1) > 3)
        {
            // The persistent music object is destroyed before the win scene loads, so it does not
            // carry over.
            Destroy(GameObject.Find("BattleMusicController"));
            SceneManager.LoadScene("Player1Win");
        }
        else if (GM.GetPlayerScore(2) > 3)
        {
            Destroy(GameObject.Find("BattleMusicController"));
            SceneManager.LoadScene("Player2Win");
        }
		else
		{
            SceneManager.LoadScene("Arena");
		}

        
    }
}
