using UnityEngine;

/// <summary>
/// A behaviour of the GameState on the same object, which sets Manager in its Awake. It updates
/// only between Enter and Leave.
/// </summary>
public class GameStateAction : MonoBehaviour
{
    public GameState Manager { get; set; }

    protected float EnterTime;

    private bool isEntered;

    public virtual void Enter()
    {
        EnterTime = Time.time;
        isEntered = true;
        OnEnter();
    }

    public virtual void Leave()
    {
        isEntered = false;
        OnLeave();
    }

    public virtual void Reset()
    {
        OnReset();
    }

    protected virtual void OnEnter()
    {
    }

    protected virtual void OnLeave()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnReset()
    {
    }

    private void Update()
    {
        if (isEntered)
        {
            OnUpdate();
        }
    }
}
