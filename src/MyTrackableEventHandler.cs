using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
[RequireComponent(typeof(TrackableBehaviour))]
public class MyTrackableEventHandler : MonoBehaviour,ITrackableEventHandler
{
    private TrackableBehaviour _TrackableBehaviour;

    void Start()
    {
        _TrackableBehaviour = GetComponent<TrackableBehaviour> ();
        if (_TrackableBehaviour) {
            // Without a TrackableBehaviour no tracking callbacks arrive, but the handler is still
            // registered with the manager below.
            _TrackableBehaviour.RegisterTrackableEventHandler (this);
        }

        // Registered under the GameObject name; a second handler with the same name makes
        // Dictionary.Add throw.
        UnitySingleton<MyTrackableEventManager>.Instance.RegisterTrackableHandler (this);
    }

    #region ITrackableEventHandler implementation

    public void OnTrackableStateChanged (
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        // While the manager is not tracking, all found and lost events are dropped.
        if (UnitySingleton<MyTrackableEventManager>.Instance.IsTracking == false)
            return;

        // Detected, tracked and extended-tracked all count as found; every other status is
        // reported as lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
            UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingFound (_TrackableBehaviour);
        } else {
            UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingLost (_TrackableBehaviour);
        }
    }

    #endregion
    public void Clean ()
    {
        // DestroyImmediate runs at once, removing every child attached under this target, such as
        // objects parented by SyncARCameraTranform; walking from the last keeps the indices valid.
        for (int i = this.transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate (this.transform.GetChild (i).gameObject);
        }
    }
}
