/*
 * On Awake, parents this object under an image target's registered handler so it follows that
 * target. When GetActiveTracking is set, the target is the child last entered under Tracking.
 * Otherwise it is ImageTargetName, or this object's own name when that field is empty.
 */
using UnityEngine;

/// <summary>
/// 同步AR摄像机的位置
/// </summary>
public class SyncARCameraTranform : MonoBehaviour
{
    public string ImageTargetName;
    public bool GetActiveTracking = false;

    void Awake ()
    {

        if (GetActiveTracking) {
            GameState state = UnitySingleton<GameStateMediator>.Instance.Root.GetGameState ("Tracking");
            if (state != null && state.LastEnterState != null) {
                ImageTargetName = state.LastEnterState.name;
            }
        } else if (ImageTargetName == string.Empty) {
            ImageTargetName = name;
        }


        MyTrackableEventHandler trackableEventHandler
            = UnitySingleton<MyTrackableEventManager>.Instance.GetTrackableHandler (ImageTargetName);

        if (trackableEventHandler == null) {
            UnityEngine.Debug.LogWarning ("ImageTarget Not Find.");
            return;
        }
        transform.parent = trackableEventHandler.transform;
    }

}
