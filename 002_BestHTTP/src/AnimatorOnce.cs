using UnityEngine;
using System;

public class AnimatorOnce : MonoBehaviour
{
    private Animator animator;
    public Action onComplete;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (animator != null)
        {
            // normalizedTime reaches 1 when layer 0's current state has played through once.
            // onComplete is then invoked on every Update while the value stays at or above 1.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                ExcuteComplete();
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
