/*
 * Turns image-target found and lost events into game state changes. A found target switches to the
 * state named parent/target. When IsAutoLost is set, a loss returns to the parent state once
 * ResetDelayTime seconds pass without a new find. It also keeps handlers by name so others can
 * look one up or clear every target's children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 追踪事件管理器
/// </summary>
public class MyTrackableEventManager : UnitySingleton<MyTrackableEventManager>
{
    public Action<TrackableBehaviour> OnTrackingFoundAction = null;
    public Action<TrackableBehaviour> OnTrackingLostAction = null;
    /// <summary>
    /// When false, a loss only fires OnTrackingLostAction and no reset happens.
    /// </summary>
    public bool IsAutoLost = false;

    private bool isLost = false;
    private float lostTime = 0;

    /// <summary>
    /// 状态层级
    /// </summary>
    public string TrackingParentStateName = "Tracking";

    /// <summary>
    /// 延迟重置，秒
    /// </summary>
    public float ResetDelayTime = 0.1f;

    /// <summary>
    /// 是否有检测对象
    /// </summary>
    /// <value><c>true</c> if is tracking; otherwise, <c>false</c>.</value>
    public bool IsTracking {
        // MyTrackableEventHandler ignores all status changes while this is false.
        get;
        set;
    }

    private Dictionary<string,MyTrackableEventHandler> trackableHandlers 
        = new Dictionary<string, MyTrackableEventHandler> ();

    private void Update()
    {
        if(!IsAutoLost || !isLost)
            return;

        // For example, a loss at 5.0 s with the 0.1 delay resets on the first frame after 5.1 s; a
        // find in between clears isLost and cancels it.
        if(Time.time - lostTime > ResetDelayTime)
        {
            ResetTracking();
        }
    }
       
    /// <summary>
    /// 找到ImageTarget
    /// </summary>
    public void OnTrackingFound (TrackableBehaviour trackableBehaviour)
    {
        
        UnityEngine.Debug.Log ("OnTrackingFound Name:" + trackableBehaviour.TrackableName);
        isLost = false;

        if (OnTrackingFoundAction != null) {
            OnTrackingFoundAction.Invoke (trackableBehaviour);
        }

        // With the default parent, a target named Box gives Tracking/Box.
        string fullName = string.Format("{0}/{1}",TrackingParentStateName,trackableBehaviour.TrackableName);

        GameStateMediator.ChangeState(fullName);
  
    }

    /// <summary>
    /// ImageTarget 丢失
    /// </summary>
    /// <param name="trackableBehaviour">Trackable behaviour.</param>
    public void OnTrackingLost (TrackableBehaviour trackableBehaviour)
    {
        UnityEngine.Debug.Log ("OnTrackingLost Name:" + trackableBehaviour.TrackableName);

        isLost = true;
        lostTime = Time.time;

        if (OnTrackingLostAction != null) {
            OnTrackingLostAction.Invoke (trackableBehaviour);
        }

    }


    /// <summary>
    /// 重置追踪状态
    /// </summary>
    public void ResetTracking()
    {
        isLost = false;
        GameStateMediator.ChangeState(TrackingParentStateName);
    }

    public void RegisterTrackableHandler (MyTrackableEventHandler handler)
    {
        // Handlers are keyed by their GameObject name, and Add throws if two handlers share a
        // name.
        trackableHandlers.Add (handler.name, handler);
    }

    public MyTrackableEventHandler GetTrackableHandler (string name)
    {
        if (!trackableHandlers.ContainsKey (name))
            return null;
        return trackableHandlers [name];
    }

    public void CleanImageTrackable ()
    {
        foreach (MyTrackableEventHandler handle in trackableHandlers.Values) {
            handle.Clean ();
        }
    }
}
