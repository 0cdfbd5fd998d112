/*
 * Forwards the sliding flag to the isSliding boolean of the Animator on this object.
 */
using UnityEngine;

public class LowerBodyAnimController : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void SetSlide (bool slide)
    {
        animator.SetBool("isSliding", slide);
    }
}
