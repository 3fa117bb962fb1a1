/*
 * Before a child state is entered, the child entered last is left first. Entering that same child
 * again is refused unless CanReEnter is set, and leaving this state leaves and forgets that child
 * too.
 */
using UnityEngine;

/// <summary>
/// 唯一激活，切换激活状态会离开旧的激活找
/// </summary>
public class GameStateUnique : GameState
{
    /// <summary>
    /// 是否允许重新激活
    /// </summary>
    public bool CanReEnter = false;

    /// <summary>
    /// 激活子状态之前，先离开之前的一样子状态
    /// </summary>
    /// <param name="stateName"></param>
    protected override bool BeforeEnterChildState(string stateName)
    {
        if( LastEnterState != null )
        {
            // Returning false cancels the enter, so the current child is left untouched.
            if(LastEnterState.name == stateName && CanReEnter == false )
                return false;
            LastEnterState.Leave();
        }
        return true;
    }

    protected override void OnLeave ()
    {
        base.OnLeave();
        if( LastEnterState != null )
        {
            LastEnterState.Leave();
            LastEnterState = null;
        }     
    }
}
