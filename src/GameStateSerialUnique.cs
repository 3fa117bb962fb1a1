using UnityEngine;
using System.Linq;

/// <summary>
/// 串行激活－唯一状态
/// </summary>
public class GameStateSerialUnique : GameStateUnique
{
    /// <summary>
    /// When set, stepping past either end wraps to the other end instead of stopping.
    /// </summary>
    public bool Loop;
    /// <summary>
    /// -1 means no state entered yet; InitGameState and CurrentGameState move it to 0.
    /// </summary>
    private int currentStateIndex = -1;

    /// <summary>
    /// 重置播放状态
    /// </summary>
    public void ResetGameState()
    {
        // Leaves the last entered child so nothing stays active after the reset.
        this.currentStateIndex = -1;
        if(LastEnterState != null)
        {
            LastEnterState.Leave();
        }
        this.LastEnterState = null;
    }

    /// <summary>
    /// 下一个状态
    /// </summary>
    public void NextGameState()
    {   
        // Next only moves the index; EnterGameState ignores an index outside the list, so stepping
        // past the end without Loop enters nothing.
        Next();
        EnterGameState(currentStateIndex);    
    }

    /// <summary>
    /// 上一个状态
    /// </summary>
    public void PrevGameState()
    {   
        // Without Loop the index can go below -1, and later Next calls must climb back before
        // anything is entered again.
        this.currentStateIndex--;
        if( Loop && currentStateIndex < 0 )
        {
            this.currentStateIndex = sortedStates.Count - 1;
        }   
        EnterGameState(currentStateIndex);
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    public void CurrentGameState()
    {
        // Covers both the fresh -1 state and an index that ran past the end, so this always enters
        // the first state in those cases.
        if(currentStateIndex == -1 || currentStateIndex >= sortedStates.Count)
        {
            this.currentStateIndex = 0;
        }       
        EnterGameState(currentStateIndex);
    }

    /// <summary>
    /// 第一个状态
    /// </summary>
    public void InitGameState()
    {
        this.currentStateIndex = 0;
        EnterGameState(currentStateIndex);
    }

    /// <summary>
    /// 激活游戏状态
    /// </summary>
    /// <param name="index">Index.</param>
    protected void EnterGameState(int index)
    {
        // Out-of-range indices are a silent no-op rather than an exception.
        if(index < 0 || index >= sortedStates.Count)
            return;
        string name = sortedStates.ElementAt(index).Key;
        EnterChildState(name);      
    }

    /// <summary>
    /// 激活当前状态
    /// </summary>
    public void RePlay()
    {
        if(currentStateIndex < 0 || currentStateIndex >= sortedStates.Count)
            return;
        // Calls Enter directly, bypassing the unique-child check, so the current state is entered
        // again even when CanReEnter is false.
        var state = sortedStates.ElementAt(currentStateIndex).Value;       
        state.Enter();
        this.LastEnterState = state;       
    }

    /// <summary>
    /// 是否可以到下一个状态， 不可以表示当前已经在最后一个状态
    /// </summary>
    /// <returns><c>true</c>, if next was cans, <c>false</c> otherwise.</returns>
    public bool CanNext()
    {
        // With 3 states the index may reach 3 and still return true here; Next reads this after
        // incrementing, so index 3 counts as past the end.
        return currentStateIndex < sortedStates.Count;
    }

    /// <summary>
    /// 是否可以到前一个状态，不可以表示当前默认新创建或者在第一个
    /// </summary>
    /// <returns><c>true</c>, if previous was cans, <c>false</c> otherwise.</returns>
    public bool CanPrevious()
    {
        return currentStateIndex > 0;
    }

    /// <summary>
    /// 当前状态是否可以播放，不可以表示当前默认新创建或者在第一个
    /// </summary>
    /// <returns><c>true</c>, if re play was cans, <c>false</c> otherwise.</returns>
    public bool CanRePlay()
    {
        // Index 0 returns false here even though RePlay would accept it.
        return currentStateIndex > 0 && currentStateIndex < sortedStates.Count;
    }

    public void Next()
    {
        this.currentStateIndex++;   
        if( Loop)
        {
            if(!CanNext())
            {
                this.currentStateIndex = 0;
            }
        }
        else if(!CanNext())
        {
            return;
        }
    }


    /// <summary>
    /// 当前状态索引,第几个状态
    /// </summary>
    /// <returns>The state index.</returns>
    public int CurrentStateIndex()
    {
        return currentStateIndex;
    }


    /// <summary>
    /// 当前状态
    /// </summary>
    /// <returns>The state.</returns>
    public GameState CurrentState()
    {
        // Throws when the index is -1 or past the end; check CanRePlay or the index first.
        return sortedStates.ElementAt(currentStateIndex).Value;
    }
}
