/*
 * An action that must be marked finished. Each entry resets it before running, OnReset clears
 * IsFinish, and Finish sets IsFinish and tells the managing state when that state is a
 * GameStateTask.
 */
using UnityEngine;

public class GameStateActionTask : GameStateAction
{
    public bool IsFinish;

    public override void Enter()
    {
        Reset();
        base.Enter();
    }

    public virtual void Finish()
    {
        IsFinish = true;
        GameStateTask gameStateTask = Manager as GameStateTask;
        if (gameStateTask != null)
        {
            gameStateTask.ChildActionFinish();
        }
    }


    protected override void OnReset()
    {
        IsFinish = false;
    }

}
