using UnityEngine;

public class PreExitAction : EnterGameStateAction
{

    public float DelayTime;

    /// <summary>
    /// Left empty so entering does not move on at once; the targets wait for DelayTime.
    /// </summary>
    protected override void OnEnter()
    {
    }

    /// <summary>
    /// Escape quits during the wait. Otherwise the targets are entered once DelayTime seconds have
    /// passed since EnterTime.
    /// </summary>
    protected override void OnUpdate()
    {
        if (UnitySingleton<InputHelper>.Instance.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
        if (Time.time - EnterTime > DelayTime)
        {
            EnterGameState();
        }
    }
}
