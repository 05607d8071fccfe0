using UnityEngine;
using System;

public class AnimatorOnce : MonoBehaviour
{
    private Animator animator;
    public Action onComplete;
    private bool completed;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (animator != null)
        {
            // normalizedTime reaches 1 when layer 0's current state has played through once.
            // onComplete is then invoked once, until the value drops below 1 again.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                if (!completed)
                {
                    completed = true;
                    ExcuteComplete();
                }
            }
            else
            {
                completed = false;
            }
        }
    }

    private void ExcuteComplete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
