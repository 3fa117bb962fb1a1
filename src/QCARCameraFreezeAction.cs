/*
 * Pauses the AR camera renderer while its state is active and resumes it when the state is left.
 */
using UnityEngine;

/// <summary>
/// 摄像机冻结行为
/// </summary>
public class QCARCameraFreezeAction : GameStateAction
{
    protected override void OnEnter()
    {
        UnitySingleton<QCARCameraManager>.Instance.Freeze();
    }

    protected override void OnLeave()
    {
        UnitySingleton<QCARCameraManager>.Instance.UnFreeze();
    }
}
