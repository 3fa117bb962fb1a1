/*
 * Gives one shared place to pause or resume AR rendering and to restart the AR system.
 */
using UnityEngine;

public class QCARCameraManager : UnitySingleton<QCARCameraManager>
{
    /// <summary>
    /// 暂停相机
    /// </summary>
    public void Freeze()
    {
        QCARRenderer.Instance.Pause(true);
    }

    /// <summary>
    /// 恢复相机
    /// </summary>
    public void UnFreeze()
    {
        QCARRenderer.Instance.Pause(false);
    }


    public void Restart ()
    {
        // The restart is a full teardown followed by a fresh initialization.
        QCARManager.Instance.Deinit ();
        QCARManager.Instance.Init ();
    }
}
