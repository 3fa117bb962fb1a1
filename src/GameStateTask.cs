/// <summary>
/// A state that is finished once every GameStateActionTask on it has finished.
/// </summary>
public class GameStateTask : GameState
{
    public bool IsFinish;

    public override void Enter()
    {
        IsFinish = false;
        base.Enter();
    }

    public void ChildActionFinish()
    {
        foreach (GameStateAction action in actions)
        {
            GameStateActionTask task = action as GameStateActionTask;
            if (task != null && task.IsFinish == false)
            {
                return;
            }
        }
        IsFinish = true;
    }
}
