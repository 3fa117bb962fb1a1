/*
 * These tests check the state tree. Paths with slashes enter and leave states, unknown paths are
 * ignored, unique states keep one active child, serial states step through their children, and
 * task states finish. Each test compares the mediator's log, so every expected array fixes both
 * which states are entered and left and in what order.
 */
using Xunit;

public class StateTreeTests : SceneTest
{
    [Fact]
    public void MediatorEntersRootThenPathsEnterAndLeaveStates()
    {
        GameState root = Root<GameState>();
        GameStateUnique a = State<GameStateUnique>("a", root);
        GameState b = State<GameState>("b", a);
        State<GameState>("c", a);
        Begin(root);

        root.ChangeState("a/b");
        // The static mediator call reaches the same tree. Since "a" is unique, entering "a/c"
        // first leaves "a/b".
        GameStateMediator.ChangeState("a/c");

        // There is no "+a": a path logs only its last state, not the states it passes through.
        Assert.Equal(new[] { "+Root", "+a/b", "-a/b", "+a/c" }, log);
        Assert.Same(b, root.GetGameState("a/b"));
        // Full names are taken below the root, so "Root/" is not part of them.
        Assert.Equal("a/b", b.GetFullStateName());
    }

    [Fact]
    public void UnknownNamesAreIgnored()
    {
        GameState root = Root<GameState>();
        State<GameState>("b", State<GameState>("a", root));
        Begin(root);

        // Either segment being unknown makes the whole path a no-op, and GetGameState returns null
        // for it.
        root.ChangeState("x/b");
        root.ChangeState("a/x");

        Assert.Equal(new[] { "+Root" }, log);
        Assert.Null(root.GetGameState("a/x"));
        Assert.Null(root.GetGameState("x"));
    }

    [Fact]
    public void UniqueRefusesTheSameChildUnlessCanReEnterAndLeavesItsChildOnLeave()
    {
        GameStateUnique root = Root<GameStateUnique>();
        State<GameState>("b", State<GameStateUnique>("a", root));
        Begin(root);

        root.ChangeState("a");
        root.ChangeState("a/b");
        // Without CanReEnter, the unique root ignores a request for its current child "a".
        // Entering "a/b" does not leave "a".
        root.ChangeState("a");
        Assert.Equal(new[] { "+Root", "+a", "+a/b" }, log);

        root.CanReEnter = true;
        root.ChangeState("a");
        // With CanReEnter, "a" is left before its child "a/b", then entered again without "b".
        Assert.Equal(new[] { "+Root", "+a", "+a/b", "-a", "-a/b", "+a" }, log);
    }

    [Fact]
    public void SerialStepsThroughChildrenInNameOrder()
    {
        GameState root = Root<GameState>();
        GameStateSerialUnique serial = State<GameStateSerialUnique>("serial", root);
        // The children are created out of order. The expected log shows that serial orders them by
        // name: s1, s2, s3.
        foreach (string name in new[] { "s3", "s1", "s2" })
        {
            State<GameState>(name, serial);
        }
        Begin(root);

        // Trace: Init enters s1 (index 0), Next goes to s2 (index 1), RePlay enters s2 again
        // without leaving it, Prev returns to s1, and Reset leaves s1 (index -1). CurrentGameState
        // then enters s1 again.
        serial.InitGameState();
        serial.NextGameState();
        Assert.Equal(1, serial.CurrentStateIndex());
        Assert.Equal("s2", serial.CurrentState().name);
        Assert.True(serial.CanNext() && serial.CanPrevious() && serial.CanRePlay());
        serial.RePlay();
        serial.PrevGameState();
        serial.ResetGameState();
        Assert.Equal(-1, serial.CurrentStateIndex());
        Assert.False(serial.CanPrevious() || serial.CanRePlay());
        serial.CurrentGameState();

        Assert.Equal(new[] { "+Root", "+serial/s1", "-serial/s1", "+serial/s2", "+serial/s2", "-serial/s2", "+serial/s1", "-serial/s1", "+serial/s1" }, log);
    }

    [Fact]
    public void SerialStopsPastEitherEndWithoutLoopAndWrapsWithIt()
    {
        GameState root = Root<GameState>();
        GameStateSerialUnique serial = State<GameStateSerialUnique>("serial", root);
        State<GameState>("s1", serial);
        State<GameState>("s2", serial);
        Begin(root);

        serial.InitGameState();
        // The second Next is at the last child without Loop, so nothing is logged. With Loop on,
        // Next wraps s2 to s1 and Prev wraps s1 back to s2.
        serial.NextGameState();
        serial.NextGameState();
        Assert.False(serial.CanNext());
        serial.Loop = true;
        serial.NextGameState();
        serial.PrevGameState();
        serial.Loop = false;
        serial.ResetGameState();
        // After Reset has left s2, Prev without Loop enters nothing, as the log's end shows.
        serial.PrevGameState();

        Assert.Equal(-2, serial.CurrentStateIndex());
        Assert.Equal(new[] { "+Root", "+serial/s1", "-serial/s1", "+serial/s2", "-serial/s2", "+serial/s1", "-serial/s1", "+serial/s2", "-serial/s2" }, log);
    }

    [Fact]
    public void TaskFinishesOnceAllItsTasksHaveAndStartsOverOnReEntry()
    {
        GameStateUnique root = Root<GameStateUnique>();
        root.CanReEnter = true;
        GameStateTask task = State<GameStateTask>("task", root);
        GameStateActionTask first = task.gameObject.AddComponent<GameStateActionTask>();
        GameStateActionTask second = task.gameObject.AddComponent<GameStateActionTask>();
        Begin(root);

        root.ChangeState("task");
        // The task is not finished until every GameStateActionTask on it has called Finish.
        first.Finish();
        Assert.False(task.IsFinish);
        second.Finish();
        Assert.True(task.IsFinish);

        // Re-entering the task, allowed by CanReEnter, clears IsFinish on the task and on each of
        // its action tasks.
        root.ChangeState("task");
        Assert.False(task.IsFinish || first.IsFinish || second.IsFinish);
    }
}
