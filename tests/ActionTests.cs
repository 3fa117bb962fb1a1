/*
 * These tests check the action components that run when a GameState is entered or left. Each test
 * builds a tree with the Root and State helpers, adds actions to a state's GameObject, and calls
 * Begin to activate the tree and run a first frame. It then drives the tree with ChangeState,
 * Engine.Run and Engine.Hold. The assertions check object activity, clones, poses, quitting and
 * the mediator's "+name"/"-name" log.
 */
using UnityEngine;
using Xunit;

public class ActionTests : SceneTest
{
    [Fact]
    public void ShowAndHideActionsFollowTheirState()
    {
        GameStateUnique root = Root<GameStateUnique>();
        GameObject a = State<GameState>("a", root).gameObject;
        State<GameState>("b", root);
        GameObject shown = new GameObject("shown");
        GameObject hidden = new GameObject("hidden");
        GameObject kept = new GameObject("kept");
        // Only shown starts inactive, so when it is active after entering "a", the show action
        // must have turned it on.
        shown.SetActive(false);
        a.AddComponent<ActiveGameObjectAction>().TargetObject = shown;
        a.AddComponent<DisActiveGameObjectAction>().TargetObject = hidden;
        DisActiveGameObjectAction keep = a.AddComponent<DisActiveGameObjectAction>();
        keep.TargetObject = kept;
        // With OnLeaveReset off, kept should stay hidden after "a" is left. By the assertions,
        // hidden, which keeps the default, is back on after the leave.
        keep.OnLeaveReset = false;
        // These two actions have no TargetObject, and the test expects entering and leaving "a" to
        // work anyway.
        a.AddComponent<ActiveGameObjectAction>();
        a.AddComponent<DisActiveGameObjectAction>();
        Begin(root);

        root.ChangeState("a");
        Assert.True(shown.activeInHierarchy);
        Assert.False(hidden.activeInHierarchy || kept.activeInHierarchy);
        root.ChangeState("b");
        // Leaving "a" reverses each action whose reset is on: shown goes back off and hidden back
        // on, while kept stays off.
        Assert.False(shown.activeInHierarchy || kept.activeInHierarchy);
        Assert.True(hidden.activeInHierarchy);
    }

    [Fact]
    public void CreateActionClonesThePrefabAfterItsDelayAndDestroysItOnLeave()
    {
        GameStateUnique root = Root<GameStateUnique>();
        // CanReEnter lets the second ChangeState("a") leave and re-enter "a" while it is current,
        // and that leave is what destroys the clone.
        root.CanReEnter = true;
        CreateGameObjectAction create = State<GameState>("a", root).gameObject.AddComponent<CreateGameObjectAction>();
        create.PrefabName = "Prefabs/Cube";
        create.CreateDelayTime = 0.5f;
        State<GameState>("b", root);
        // The prefab is registered under the same path as PrefabName, so the instance is found as
        // "Cube(Clone)".
        Resources.Register("Prefabs/Cube", new GameObject("Cube"));
        Begin(root);

        root.ChangeState("a");
        // 0.4 s is short of the 0.5 s CreateDelayTime, so no clone exists yet. The next 0.2 s
        // brings the total to 0.6 s, past the delay.
        Engine.Run(0.4f);
        Assert.True(GameObject.Find("Cube(Clone)") == null);
        Engine.Run(0.2f);
        GameObject clone = GameObject.Find("Cube(Clone)");
        Assert.True(clone != null);
        root.ChangeState("a");
        // Unity's overloaded == reports a destroyed object as null, so this checks that the leave
        // destroyed the clone.
        Assert.True(clone == null);
        root.ChangeState("b");
        // The re-entry into "a" started a new delay, but "b" is entered at once. No clone after a
        // further second means leaving "a" dropped the pending creation.
        Engine.Run(1);
        Assert.True(GameObject.Find("Cube(Clone)") == null);
    }

    [Fact]
    public void EnterActionFollowsChildSiblingAndRootPaths()
    {
        GameState root = Root<GameState>();
        GameState a = State<GameStateUnique>("a", root);
        State<GameState>("c", a);
        State<GameState>("d", State<GameStateUnique>("b", root));
        // The names are resolved from "a": "c" is its child, "../b" goes through its parent, and
        // "/b/d" starts at the root.
        a.gameObject.AddComponent<EnterGameStateAction>().GameStateNames = new[] { "c", "", "../b", "/b/d" };
        // The expected log has "+e" straight after "+Root", before "+a", so e is expected to be
        // entered at start-up and not by any ChangeState.
        State<GameState>("e", root).gameObject.AddComponent<ActiveCurrentGameStateAction>();
        Begin(root);

        root.ChangeState("a");
        // Root is a plain GameState, not unique, so entering "b" does not leave "a". The log
        // therefore contains only entries and no "-" lines.
        Assert.Equal(new[] { "+Root", "+e", "+a", "+a/c", "+b", "+b/d" }, log);
    }

    [Fact]
    public void TimedKeyAndAnimationActionsMoveOn()
    {
        GameStateUnique root = Root<GameStateUnique>();
        WaitTimeToGameStateAction wait = State<GameState>("wait", root).gameObject.AddComponent<WaitTimeToGameStateAction>();
        wait.delayTime = 1;
        wait.GameStateNames = new[] { "../key" };
        PreExitAction pre = State<GameState>("pre", root).gameObject.AddComponent<PreExitAction>();
        pre.DelayTime = 1;
        pre.GameStateNames = new[] { "../anim" };
        State<GameState>("key", root).gameObject.AddComponent<WaitExitAction>().GameStateNames = new[] { "../pre" };
        GameObject anim = State<GameState>("anim", root).gameObject;
        Animation animation = anim.AddComponent<Animation>();
        animation.length = 1;
        PlayAnimationAction play = anim.AddComponent<PlayAnimationAction>();
        play.TargetAnimation = animation;
        play.GameStateNames = new[] { "../end" };
        State<GameState>("end", root);
        Begin(root);

        root.ChangeState("wait");
        // 0.9 s is still inside wait's 1 s delay. The next 0.2 s makes 1.1 s and moves to key.
        Engine.Run(0.9f);
        Assert.Equal("+wait", log[^1]);
        Engine.Run(0.2f);
        // A further second with no key held leaves key current, so key does not move on by time
        // alone.
        Engine.Run(1);
        Assert.Equal("+key", log[^1]);
        // Holding Escape while in key moves straight to pre, with no frame run in between.
        Engine.Hold(KeyCode.Escape);
        Assert.Equal("+pre", log[^1]);
        // pre's DelayTime is 1: after 0.9 s it is still current, and at 1.1 s it moves to anim.
        Engine.Run(0.9f);
        Assert.Equal("+pre", log[^1]);
        Engine.Run(0.2f);
        Assert.Equal("+anim", log[^1]);
        // The animation is 1 s long. At 0.5 s it is playing; at 1.1 s it has ended and play has
        // moved to end.
        Engine.Run(0.5f);
        Assert.True(animation.isPlaying);
        Engine.Run(0.6f);
        Assert.Equal("+end", log[^1]);
        // Entering anim again restarts playback. Switching to end leaves anim, and the assertion
        // expects the animation stopped at once.
        root.ChangeState("anim");
        root.ChangeState("end");
        Assert.False(animation.isPlaying);
        // None of these transitions quit the app, unlike Escape in PreExitQuitsAtEscape.
        Assert.False(Application.hasQuit);
    }

    [Fact]
    public void PreExitQuitsAtEscape()
    {
        GameStateUnique root = Root<GameStateUnique>();
        PreExitAction pre = State<GameState>("pre", root).gameObject.AddComponent<PreExitAction>();
        pre.DelayTime = 1;
        pre.GameStateNames = new[] { "../next" };
        State<GameState>("next", root);
        Begin(root);

        root.ChangeState("pre");
        // Escape is held while pre is current. After 2 s, well past DelayTime, the log still ends
        // at "+pre", so quitting happened instead of the timed move to next.
        Engine.Hold(KeyCode.Escape);
        Engine.Run(2);
        Assert.True(Application.hasQuit);
        Assert.Equal("+pre", log[^1]);
    }

    [Fact]
    public void ResetActionRestoresTheGivenOrTheStartUpPose()
    {
        GameStateUnique root = Root<GameStateUnique>();
        GameObject a = State<GameState>("a", root).gameObject;
        GameObject given = new GameObject("given");
        GameObject origin = new GameObject("origin");
        origin.transform.localPosition = new Vector3(4, 5, 6);
        origin.transform.localRotation = Quaternion.Euler(new Vector3(10, 0, 0));
        ResetPositionAction toGiven = a.AddComponent<ResetPositionAction>();
        toGiven.ResetTarget = given;
        toGiven.ResetPosition = new Vector3(1, 2, 3);
        toGiven.ResetRotation = new Vector3(0, 90, 0);
        ResetPositionAction toOrigin = a.AddComponent<ResetPositionAction>();
        toOrigin.ResetTarget = origin;
        toOrigin.IsTargetOriginPosition = true;
        Begin(root);
        // The poses change after Begin, so toOrigin is expected to restore the start-up pose, (4,
        // 5, 6) and 10° about X, not the (7, 7, 7) pose present on entry.
        given.transform.localPosition = origin.transform.localPosition = new Vector3(7, 7, 7);
        given.transform.localRotation = origin.transform.localRotation = Quaternion.Euler(new Vector3(7, 7, 7));

        root.ChangeState("a");
        // given takes the configured ResetPosition and ResetRotation, with the rotation given as
        // Euler angles.
        Assert.Equal(new Vector3(1, 2, 3), given.transform.localPosition);
        Assert.Equal(new Vector3(0, 90, 0), given.transform.localRotation.eulerAngles);
        Assert.Equal(new Vector3(4, 5, 6), origin.transform.localPosition);
        Assert.Equal(new Vector3(10, 0, 0), origin.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void ShowByTimeHidesItsObjectUntilTheDelay()
    {
        // With no parent, the object with ShowGameObjectByTime is itself the root that Begin
        // activates.
        GameObject shown = Engine.Build("shown", null);
        shown.AddComponent<ShowGameObjectByTime>().ShowDelayTime = 1;
        Begin(shown.transform);

        // After Begin's first frame the component has already hidden its own object. The object
        // reappears between 0.9 s and 1.1 s, across the 1 s ShowDelayTime.
        Assert.False(shown.activeInHierarchy);
        Engine.Run(0.9f);
        Assert.False(shown.activeInHierarchy);
        Engine.Run(0.2f);
        Assert.True(shown.activeInHierarchy);
    }
}
