/*
 * Forwards a swipe direction to the arrow animator as a trigger of the same name, with None mapped
 * to Idle.
 */
using UnityEngine;
using IxradexFramework.Helpers;

public class ActionArrowUI : MonoBehaviour
{
    public Animator Anim;

    /// <summary>
    /// A value that matches none of the five cases fires no trigger.
    /// </summary>
    public void TouchMove(MoveDirection dir)
    {
        if (dir == MoveDirection.None)
        {
            Anim.SetTrigger("Idle");
        }

        if (dir == MoveDirection.Up)
        {
            Anim.SetTrigger("Up");
        }

        if (dir == MoveDirection.Right)
        {
            Anim.SetTrigger("Right");
        }

        if (dir == MoveDirection.Down)
        {
            Anim.SetTrigger("Down");
        }

        if (dir == MoveDirection.Left)
        {
            Anim.SetTrigger("Left");
        }
    }
}
