/*
 * Turns attack stages into Animator triggers and the weapon height into an integer parameter.
 */
using UnityEngine;

public class UpperBodyAnimController : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

     public void SetWeaponPosition (int weaponPos)
    {
        animator.SetInteger("weaponPosition", weaponPos);
    }

    public void StartAttack()
    {
        animator.SetTrigger("AttackStart");
    }

    public void EndAttack()
    {
        animator.SetTrigger("AttackEnd");
    }

    public void AttackHold ()
    {
        animator.SetTrigger("AttackHold");
    }

    public void Recover ()
    {
        animator.SetTrigger("AttackRecover");
    }

    public void Reset ()
    {
        // ResetEverything fires and the four attack triggers are cleared, so a trigger set before
        // a step back cannot fire later in the wrong state.
        animator.SetTrigger("ResetEverything");

        animator.ResetTrigger("AttackRecover");
        animator.ResetTrigger("AttackHold");
        animator.ResetTrigger("AttackEnd");
        animator.ResetTrigger("AttackStart");
    }
}
