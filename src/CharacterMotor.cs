using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the backbone of the entire game. Movement, logic, etc. is all done here.
/// CharacterMotor is attached to each player, and is used to handle the entire player.
/// </summary>
[RequireComponent(typeof(WeaponController))]
public class CharacterMotor : MonoBehaviour
{
    private WeaponController weaponController;

    // The game manager.
    public GM gameManager;

    // Used to handle player velocity.
    public Vector2 playerVelocity;

    // The Animation Controller for the lower body (used for sliding).
    public LowerBodyAnimController lowerBodyAnim;

    // The Animation Controller for the upper body (used for attacking).
    public UpperBodyAnimController upperBodyAnim;

    // The player, either Player 1 or Player 2.
    [SerializeField]
    private InputManager.PlayerNumber playerNumber;

    [Header("Opponent")]
    [Space(3)]
    [SerializeField]
    private GameObject opponent;

    [Space(3)]
    private CharacterMotor opponentCM;



    [Header("Input Manager")]
    [SerializeField]
    private InputManager inputManager;

    // Dictates the move speed
    [Header("Movement Controls")]
    [Space(3)]
    [SerializeField]
    private float moveSpeed;

    // Dictates the boost to move speed for a brief time
    [Header("Dash Controls")]
    [Space(3)]
    [SerializeField]
    private float dashSpeed;
    [SerializeField]
    private float dashDuration;
    [SerializeField]
    private float dashSlowdown;

    [Header("Attack Controls")]
    [Space(3)]
    // Dictates the advance speed
    [SerializeField]
    private float attackMovementSpeed;
    [SerializeField]
    private float attackDuration;

    // Attack state
    public bool isAttackHeld = false;
    private bool canAttack = true;
    private bool isAttacking = false;
    private bool halfAttack = false;
    private bool attackRunning = false;
    /// <summary>
    /// +1 for Player 1 and -1 for Player 2; also sets the raycast and step-back directions.
    /// </summary>
    private int attackDirection;
    public float attackTimer;
    private bool canStartAttack = true;


    // Dictates the backwards advance speed
    [Header("Step Back Controls")]
    [Space(3)]
    [SerializeField]
    private float stepBackSpeed;
    [SerializeField]
    private float stepBackDuration;

    // Dash state
    private bool isDashing = false;
    private bool halfDash = false;
    private bool dashingLeft;
    /// <summary>
    /// Always the opposite of attackDirection.
    /// </summary>
    private int defaultDashDirection;
    private bool defaultDash;
    private bool canDash = true;

    private bool stepBack = false;
    private bool halfStep = false;

    private bool canMove = true;

    [Range(0, 1)]
    [SerializeField]
    private float raycastOffset = 0.1f;

    private bool col = false;

    private bool startAttackTimer = true;


    /// <summary>
    /// Player 1 attacks toward +x and dashes toward -x by default; Player 2 mirrors both.
    /// </summary>
    void Start()
    {
        weaponController = GetComponent<WeaponController>();
        opponentCM = opponent.GetComponent<CharacterMotor>();

        // Used for determine which way to move
        if (playerNumber == InputManager.PlayerNumber.Player1)
        {
            defaultDashDirection = -1;
            attackDirection = 1;
        }
        else
        {
            defaultDashDirection = 1;
            attackDirection = -1;
        }
    }

    /// <summary>
    /// Coroutines started by the checks set their flags before their first yield, so the branches
    /// below already see a new dash or attack this frame.
    /// </summary>
    void Update()
    {
        CheckAttack();
        CheckDash();

        // Check if the character is stepping back
        if(stepBack)
        {
            HandleStepBack();
            lowerBodyAnim.SetSlide(false);
        }
        else if (isAttacking)   // Check if player is attacking
        {
            HandleAttack();
            lowerBodyAnim.SetSlide(false);
        }
        else if (isDashing)     // Check if player is dashing
        {
            HandleDash();
            lowerBodyAnim.SetSlide(false);

            // While dashing, keep the sword position updated
            upperBodyAnim.SetWeaponPosition(weaponController.GetWeaponDirection());
        }
        else if (canMove)   // Otherwise allow normal movement
        {
            playerVelocity = inputManager.CalculateNormalizedMovementVector(playerNumber) * moveSpeed;

            // If the player is not attacking, we need to calculate sword position
            if (!isAttackHeld)
            {
                upperBodyAnim.SetWeaponPosition(weaponController.GetWeaponDirection());
            }

            // Slide only while moving
            if (playerVelocity.x == 0f)
            {
                lowerBodyAnim.SetSlide(false);
            }
            else
            {
                lowerBodyAnim.SetSlide(true);
            }
        }



        // Check to see if the player is attacking. If not, allow them to attack again.
        if ((!isAttacking && !isDashing) && !stepBack)
        {
            canAttack = true;
        }



        // Move the character
        Vector3 lastPos = transform.position;
        transform.position += new Vector3(playerVelocity.x * Time.deltaTime, 0, 0);

        if(CheckCollisions() || CheckOutsideBoundaries())
        {

            transform.position = lastPos;
        }
    }

    

	/// <summary>
	/// Probes 0.02 units toward the opponent from just ahead of the fighter; any collider hit
	/// blocks the move. Only the side facing the opponent is checked.
	/// </summary>
	private bool CheckCollisions()
    {
        float distance = 0.02f;
        RaycastHit2D hit = Physics2D.Raycast(transform.position + new Vector3(raycastOffset, 0, 0) * attackDirection, new Vector2(attackDirection, 0), distance);

        Debug.DrawRay(transform.position + new Vector3(raycastOffset, 0, 0) * attackDirection, new Vector2(attackDirection, 0) * distance);

		if (hit.collider != null)
		{
             return true;
		}
        return false;
    }

    /// <summary>
    /// True when the fighters are more than maxDistance apart or this fighter is past either arena
    /// edge.
    /// </summary>
    private bool CheckOutsideBoundaries() 
    {
        if ( ( (Mathf.Abs(transform.position.x - opponent.transform.position.x) > gameManager.maxDistance) || ( (transform.position.x < (gameManager.leftBounds) || transform.position.x > gameManager.rightBounds) ) ) )
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// A dash fires once per press: canDash stays false until the button is released and no dash or
    /// attack is running.
    /// </summary>
    private void CheckDash ()
    {

        if (isAttacking)
        {
            canDash = false;
        }


        bool isDashHeld = inputManager.DashHeld(playerNumber);

        if (canDash && isDashHeld)
        {
            StartCoroutine(StartDash());
        }
        else if (!isDashHeld && (!isDashing && !isAttacking))
        {
            canDash = true;
        }

    }


    /// <summary>
    /// Holding toward the opponent dashes forward; any other input, including none, gives the
    /// default dash away.
    /// </summary>
    IEnumerator StartDash()
    {

        if (playerNumber == InputManager.PlayerNumber.Player1)
        {
            if (inputManager.CalculateNormalizedMovementVector(playerNumber).x > 0)
            {
                defaultDash = false;
            }
            else
            {
                defaultDash = true;
            }
        }
        else
        {
            if (inputManager.CalculateNormalizedMovementVector(playerNumber).x < 0)
            {
                defaultDash = false;
            }
            else
            {
                defaultDash = true;
            }
        }

        playerVelocity = Vector2.zero;

        halfDash = false;
        isDashing = true;
        canDash = false;
        // Keeps a queued attack from firing until the dash ends.
        canAttack = false;

        // First half moves at full dashSpeed, second half brakes: dashDuration 0.4 and
        // dashSlowdown 20 take 4 units/s off.
        yield return new WaitForSeconds(dashDuration / 2);

        StartCoroutine(EndDash());
    }

    IEnumerator EndDash()
    {
        halfDash = true;

        yield return new WaitForSeconds(dashDuration / 2);

        isDashing = false;
    }

    private void HandleDash()
    {
        if(!halfDash)
        {
            if(!defaultDash)
            {
                playerVelocity = new Vector2(-defaultDashDirection, 0) * dashSpeed;
            }
            else
            {
                playerVelocity = new Vector2(defaultDashDirection, 0) * dashSpeed;
            }
        }
        else
        {
            if(!defaultDash)
            {
                playerVelocity += new Vector2(dashSlowdown * Time.deltaTime, 0) * defaultDashDirection;
            }
            else
            {
                playerVelocity += new Vector2(dashSlowdown * Time.deltaTime, 0) * (-defaultDashDirection);
            }
        }
    }

    /// <summary>
    /// Speeds up toward the opponent for half the attack, then back; attackMovementSpeed 10 over a
    /// 0.4 s attack peaks at 2 units/s and ends near zero.
    /// </summary>
    private void HandleAttack()
    {
        if (!halfAttack)
        {
            playerVelocity += new Vector2(attackMovementSpeed * Time.deltaTime, 0) * attackDirection;
        }
        else
        {
            playerVelocity += new Vector2(attackMovementSpeed * Time.deltaTime, 0) * (-attackDirection);
        }
    }

    /// <summary>
    /// Same shape as an attack, but the first half moves away from the opponent.
    /// </summary>
    private void HandleStepBack()
    {
        if(!halfStep)
        {
            playerVelocity -= new Vector2(stepBackSpeed * Time.deltaTime, 0) * attackDirection;
        }
        else
        {
            playerVelocity -= new Vector2(stepBackSpeed * Time.deltaTime, 0) * (-attackDirection);
        }
    }



    /// <summary>
    /// Runs on both fighters after a clash or whiff: cancels any attack or dash, then locks
    /// attacking for attackTimer seconds.
    /// </summary>
    public void StepBack()
    {

        isAttacking = false;
        attackRunning = false;
        isDashing = false;

        upperBodyAnim.Reset();

        // Stop all coroutines
        StopAllCoroutines();

        // Start stepping back
        StartCoroutine(StartStepBack());

        canStartAttack = false;
        StartCoroutine(AttackTimer());
        // Keeps CheckAttack from starting a second timer while this one runs.
        startAttackTimer = false;
    }

    IEnumerator StartStepBack()
    {
        stepBack = true;
        halfStep = false;
  
        playerVelocity = Vector2.zero;

		yield return new WaitForSeconds(stepBackDuration / 2);

        halfStep = true;

        yield return new WaitForSeconds(stepBackDuration / 2);

        stepBack = false;
    }

    // Starts the attack, but does not handle movement
    IEnumerator StartAttack()
    {
        // Set before waiting so CheckAttack cannot launch another attack while this one is queued.
        attackRunning = true;

        while (!canAttack)
        {
            yield return 0;
        }

        // CheckAttack starts the timer that lifts this lock.
        canStartAttack = false;

        upperBodyAnim.StartAttack();

        // Set the player velocity to zero in case there is some left over
        playerVelocity = Vector2.zero;

        halfAttack = false;
        isAttacking = true;
        canAttack = false;

        yield return new WaitForSeconds(attackDuration / 2);

        // Start the end attack coroutine
        StartCoroutine(EndAttack());
    }

    // Ends the attack, but does not handle movement
    IEnumerator EndAttack()
    {
        // Start ending attack
        halfAttack = true;

        // Update animations accordingly
        upperBodyAnim.Recover();

        yield return new WaitForSeconds(attackDuration / 2);
        

        // End stage one animation stage
        upperBodyAnim.EndAttack();

        isAttacking = false;
        attackRunning = false;
    }

    /// <summary>
    /// The thrust fires on release: pressing raises the guard, and releasing launches the attack if
    /// WeaponController accepts it.
    /// </summary>
    private void CheckAttack()
    {
        if (canStartAttack)
        {
            bool isAttackHeldDown = inputManager.AttackHeld(playerNumber);

            if (isAttackHeldDown && !isAttackHeld)
            {
                isAttackHeld = true;
                upperBodyAnim.AttackHold();
            }
            else if (!isAttackHeldDown && (isAttackHeld && !attackRunning))
            {
                isAttackHeld = false;

                if (weaponController.StartAttack())
                {
                    StartCoroutine(StartAttack());
                }
            }
        }
        else
        {
            // Only one AttackTimer runs per lockout. Held input is dropped; if the button is still
            // down afterward, the guard is raised again.
            if(startAttackTimer)
            {
                StartCoroutine(AttackTimer());
                startAttackTimer = false;
            }
            isAttackHeld = false;
        }
    }

    /// <summary>
    /// Re-enables attacking after attackTimer seconds and lets a later lockout start its own timer.
    /// </summary>
    IEnumerator AttackTimer ()
    {
        yield return new WaitForSeconds(attackTimer);


        canStartAttack = true;
        startAttackTimer = true;


    }




    public InputManager.PlayerNumber GetPlayerNumber()
    {
        return playerNumber;
    }
}
