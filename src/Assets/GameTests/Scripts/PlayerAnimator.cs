/*
 * Each frame copies Player.IsWalking into the Animator's "IsWalking" bool.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    [SerializeField] Player player;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        animator.SetBool("IsWalking", player.IsWalking());
    }
}
