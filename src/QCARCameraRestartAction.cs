/*
 * Restarts the AR system each time its state is entered.
 */
using UnityEngine;

// QCAR摄像机重启行为
public class QCARCameraRestartAction : GameStateAction
{
    protected override void OnEnter()
    {
        UnitySingleton<QCARCameraManager>.Instance.Restart();
    }
}
