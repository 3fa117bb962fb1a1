/*
 * These tests cover image-target tracking. Launch builds a unique "Tracking" state with one child
 * state per target name, and under a "Targets" object a TrackableBehaviour with a handler for each
 * name, all run by MyTrackableEventManager. Status changes on a trackable drive the state tree
 * through the manager: found enters the target's child state, and lost re-enters Tracking after a
 * delay. Further tests place content on targets with SyncARCameraTranform and check the camera
 * actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackingTests : SceneTest
{
    /// <summary>
    /// Set by Launch, so tests may use it only after calling Launch.
    /// </summary>
    private MyTrackableEventManager manager;

    /// <summary>
    /// A "Tracking" state with a child per image target, the targets and their handlers, with
    /// tracking on and IsAutoLost; Tracking is entered.
    /// </summary>
    private TrackableBehaviour[] Launch(params string[] names)
    {
        GameStateUnique root = Root<GameStateUnique>();
        // CanReEnter lets a loss re-enter Tracking while it is current, which leaves the target's
        // child state.
        root.CanReEnter = true;
        GameState tracking = State<GameStateUnique>("Tracking", root);
        GameObject targets = Engine.Build("Targets", null);
        manager = targets.AddComponent<MyTrackableEventManager>();
        manager.IsAutoLost = true;
        manager.IsTracking = true;
        TrackableBehaviour[] trackables = names.Select(name =>
        {
            // The child state and the trackable share one name, so a found trackable maps to
            // "Tracking/<name>".
            State<GameState>(name, tracking);
            GameObject target = Engine.Build(name, targets);
            target.AddComponent<MyTrackableEventHandler>();
            TrackableBehaviour trackable = target.AddComponent<TrackableBehaviour>();
            trackable.TrackableName = name;
            return trackable;
        }).ToArray();
        Begin(root, targets.transform);
        root.ChangeState("Tracking");
        return trackables;
    }

    [Fact]
    public void FoundEntersTheTargetStateAndLostReturnsAfterTheDelay()
    {
        TrackableBehaviour cat = Launch("Cat")[0];
        string found = null;
        string lost = null;
        manager.OnTrackingFoundAction = trackable => found = trackable.TrackableName;
        manager.OnTrackingLostAction = trackable => lost = trackable.TrackableName;
        manager.ResetDelayTime = 0.5f;

        // TRACKED counts as found: it enters "Tracking/Cat" and passes the trackable to
        // OnTrackingFoundAction.
        cat.SetStatus(TrackableBehaviour.Status.TRACKED);
        Assert.Equal("+Tracking/Cat", log[^1]);
        // NOT_FOUND starts the 0.5 s reset. Nothing happens at 0.4 s; at 0.6 s Tracking is
        // re-entered and Cat is left.
        cat.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Run(0.4f);
        Assert.Equal("+Tracking/Cat", log[^1]);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "-Tracking", "-Tracking/Cat", "+Tracking" }, log.Skip(log.Count - 3));
        Assert.Equal("Cat", found);
        Assert.Equal("Cat", lost);
    }

    [Fact]
    public void FoundInTimeCancelsTheResetAndNothingHappensWhileNotTracking()
    {
        TrackableBehaviour cat = Launch("Cat")[0];

        // DETECTED counts as found. The loss is followed by EXTENDED_TRACKED before any frame
        // runs, and the test expects the pending reset to be cancelled.
        cat.SetStatus(TrackableBehaviour.Status.DETECTED);
        cat.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        cat.SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Engine.Run(1);
        // With IsTracking off, a loss is expected to change nothing even after a full second.
        manager.IsTracking = false;
        cat.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Run(1);

        Assert.Equal("+Tracking/Cat", log[^1]);
    }

    private static GameObject Sync(string name, string imageTargetName, bool getActiveTracking)
    {
        GameObject content = Engine.Build(name, null);
        SyncARCameraTranform sync = content.AddComponent<SyncARCameraTranform>();
        sync.ImageTargetName = imageTargetName;
        sync.GetActiveTracking = getActiveTracking;
        content.SetActive(true);
        return content;
    }

    [Fact]
    public void SyncPutsContentOnItsTargetAndCleanDestroysIt()
    {
        Launch("Cat", "Dog");
        Transform cat = manager.GetTrackableHandler("Cat").transform;
        Transform dog = manager.GetTrackableHandler("Dog").transform;
        // Dog is made the current tracking state, which the GetActiveTracking content relies on.
        GameStateMediator.ChangeState("Tracking/Dog");

        GameObject byName = Sync("content", "Cat", false);
        GameObject byOwnName = Sync("Cat", "", false);
        // With GetActiveTracking set and no target name, the content goes under the target of the
        // current tracking state, which is Dog.
        GameObject byTracking = Sync("active", null, true);
        // An unknown target name leaves the content unparented.
        GameObject unknown = Sync("other", "Cow", false);
        Assert.Same(cat, byName.transform.parent);
        Assert.Same(cat, byOwnName.transform.parent);
        Assert.Same(dog, byTracking.transform.parent);
        Assert.Null(unknown.transform.parent);

        // Content placed under targets is destroyed. Content that was never attached survives.
        manager.CleanImageTrackable();
        Assert.True(byName == null && byOwnName == null && byTracking == null && unknown != null);
    }

    [Fact]
    public void CameraActionsSetTheTorchFreezeRestartAndSwap()
    {
        GameStateUnique root = Root<GameStateUnique>();
        GameObject camera = State<GameState>("Camera", root).gameObject;
        camera.AddComponent<QCARCameraFlashSetAction>().IsOpen = true;
        camera.AddComponent<QCARCameraFreezeAction>();
        camera.AddComponent<QCARCameraRestartAction>();
        State<GameState>("Other", root);
        GameObject swap = new GameObject("Swap");
        swap.AddComponent<QCARCameraSwap>();
        ImageTracker tracker = TrackerManager.Instance.GetTracker<ImageTracker>();
        // The tracker, QCAR and camera are first put into a stopped, default-direction state, so
        // each action's effect on entry can be seen.
        tracker.Stop();
        QCARManager.Instance.Deinit();
        CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
        Begin(root);

        root.ChangeState("Camera");
        // Entering Camera turns the torch on, pauses the renderer and leaves QCAR initialised.
        Assert.True(CameraDevice.Instance.IsFlashTorchOn && QCARRenderer.Instance.IsPaused && QCARManager.Instance.Initialized);
        CameraDevice.Instance.SetFlashTorchMode(false);
        // A click on the state's object applies the torch setting again after it was switched off.
        camera.SendMessage("OnClick");
        Assert.True(CameraDevice.Instance.IsFlashTorchOn);
        root.ChangeState("Other");
        // Leaving Camera un-pauses the renderer.
        Assert.False(QCARRenderer.Instance.IsPaused);

        // Each click on Swap switches the camera direction, default to front and then to back, and
        // the camera and tracker are running after the switch.
        swap.SendMessage("OnClick");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
        Assert.True(CameraDevice.Instance.IsStarted && tracker.IsActive);
        swap.SendMessage("OnClick");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
    }
}
