// Stand-in for the Vuforia device SDK's Unity extension (the QCAR classes): no camera and no
// tracking, only the state each call is given, and SetStatus, the host's call for a target's status.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status
    {
        UNKNOWN,
        NOT_FOUND,
        DETECTED,
        TRACKED,
        EXTENDED_TRACKED,
    }

    private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
    private Status status = Status.UNKNOWN;

    public string TrackableName { get; set; }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        handlers.Add(handler);
    }

    /// <summary>
    /// The host's call: the target now has newStatus, and each registered handler is told.
    /// </summary>
    public void SetStatus(Status newStatus)
    {
        Status previousStatus = status;
        status = newStatus;
        foreach (ITrackableEventHandler handler in handlers.ToArray())
        {
            handler.OnTrackableStateChanged(previousStatus, newStatus);
        }
    }
}

public class CameraDevice
{
    public enum CameraDirection
    {
        CAMERA_DEFAULT,
        CAMERA_BACK,
        CAMERA_FRONT,
    }

    public static readonly CameraDevice Instance = new CameraDevice();

    private CameraDirection direction = CameraDirection.CAMERA_DEFAULT;

    public bool IsInitialized { get; private set; }
    public bool IsStarted { get; private set; }
    public bool IsFlashTorchOn { get; private set; }

    /// <summary>
    /// Init always succeeds here and opens no camera, whereas the SDK's call starts the device
    /// camera and returns false when that fails.
    /// </summary>
    public bool Init(CameraDirection cameraDirection)
    {
        direction = cameraDirection;
        IsInitialized = true;
        return true;
    }

    public bool Deinit()
    {
        IsStarted = false;
        IsInitialized = false;
        return true;
    }

    public bool Start()
    {
        IsStarted = IsInitialized;
        return IsStarted;
    }

    public bool Stop()
    {
        IsStarted = false;
        return true;
    }

    public CameraDirection GetCameraDirection()
    {
        return direction;
    }

    /// <summary>
    /// The torch flag is only stored and true is always returned here; the SDK's call returns false
    /// on a device without a torch.
    /// </summary>
    public bool SetFlashTorchMode(bool on)
    {
        IsFlashTorchOn = on;
        return true;
    }
}

public class QCARRenderer
{
    public static readonly QCARRenderer Instance = new QCARRenderer();

    public bool IsPaused { get; private set; }

    public void Pause(bool pause)
    {
        IsPaused = pause;
    }
}

public class QCARManager
{
    public static readonly QCARManager Instance = new QCARManager();

    public bool Initialized { get; private set; }

    public bool Init()
    {
        Initialized = true;
        return true;
    }

    public void Deinit()
    {
        Initialized = false;
    }
}

public abstract class Tracker
{
    public bool IsActive { get; private set; }

    public bool Start()
    {
        IsActive = true;
        return true;
    }

    public void Stop()
    {
        IsActive = false;
    }
}

public class ImageTracker : Tracker
{
}

public class TrackerManager
{
    public static readonly TrackerManager Instance = new TrackerManager();

    private readonly Dictionary<System.Type, Tracker> trackers = new Dictionary<System.Type, Tracker>();

    public T GetTracker<T>() where T : Tracker, new()
    {
        Tracker tracker;
        if (trackers.TryGetValue(typeof(T), out tracker) == false)
        {
            tracker = new T();
            trackers[typeof(T)] = tracker;
        }
        return (T)tracker;
    }
}
