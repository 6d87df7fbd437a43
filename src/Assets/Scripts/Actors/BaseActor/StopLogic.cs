/*
 * Acts as a checkpoint trigger that tells a hero or enemy entering it which of the four directions
 * it may take next, and passes along the checkpoint's local position. ChangeDirectionAccess lets
 * other code open or close a direction at runtime. It also arms one resend of the flags to
 * whatever is still inside the trigger on the next stay event. Leaving the trigger notifies only a
 * hero.
 */
using UnityEngine;

public class StopLogic : MonoBehaviour
{
    public bool CanMoveUp = false;
    public bool CanMoveRight = false;
    public bool CanMoveDown = false;
    public bool CanMoveLeft = false;

    /// <summary>
    /// Set by ChangeDirectionAccess and cleared by OnTouchDo, so OnTriggerStay resends the flags
    /// once per change instead of on every physics step.
    /// </summary>
    private bool _onUpdateAccess = false;

    /// <summary>
    /// Each direction is tested separately. A value that matches none of the four changes no flag
    /// but still arms the resend.
    /// </summary>
    public void ChangeDirectionAccess(LevelCheckpointDirection direction, bool state)
    {
        if (direction == LevelCheckpointDirection.Right)
        {
            CanMoveRight = state;
        }
        if (direction == LevelCheckpointDirection.Left)
        {
            CanMoveLeft = state;
        }
        if (direction == LevelCheckpointDirection.Up)
        {
            CanMoveUp = state;
        }
        if (direction == LevelCheckpointDirection.Down)
        {
            CanMoveDown = state;
        }
        _onUpdateAccess = true;
    }

    void OnTriggerEnter(Collider other)
    {
        OnTouchDo(other);
    }

    void OnTriggerStay(Collider other)
    {
        if (!_onUpdateAccess)
        {
            return;
        }
        OnTouchDo(other);
    }

    /// <summary>
    /// Only a hero is notified on exit; an enemy leaving the checkpoint gets no call.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        HeroMan heroRef = other.gameObject.GetComponent<HeroMan>();
        if (heroRef != null)
        {
            heroRef.HeroCanMoveBack();
            return;
        }
    }

    /// <summary>
    /// Clears the resend flag first, even when the collider is neither hero nor enemy. A hero is
    /// checked before an enemy, so an object carrying both components is handled only as a hero.
    /// </summary>
    private void OnTouchDo(Collider collider)
    {
        _onUpdateAccess = false;
        HeroMan heroRef = collider.gameObject.GetComponent<HeroMan>();
        if (heroRef != null)
        {
            heroRef.SetMightMoveDir(CanMoveUp, CanMoveRight, CanMoveDown, CanMoveLeft);
            heroRef.CheckpointRun(gameObject.transform.localPosition);
            return;
        }

        EnemyRunLogic enemyRef = collider.gameObject.GetComponent<EnemyRunLogic>();
        if (enemyRef != null)
        {
            enemyRef.SetMightMoveDir(CanMoveUp, CanMoveRight, CanMoveDown, CanMoveLeft);
            enemyRef.CheckpointRun(gameObject.transform.localPosition);
            return;
        }
    }
}
