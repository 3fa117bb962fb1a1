/*
 * Singleton hub for the state tree. The GameState on the same object becomes Root in Awake and is
 * entered in Start, and GameState.Enter and Leave report here so that the OnEnterStateNotify and
 * OnLeaveStateNotify listeners are called.
 */
using System;
using UnityEngine;

public class GameStateMediator : UnitySingleton<GameStateMediator>
{

    public Action<GameState> OnEnterStateNotify;

    public Action<GameState> OnLeaveStateNotify;

    public GameState Root { get; private set; }

    public static void ChangeState(string stateName)
    {
        // The static form does nothing when the singleton or its Root is missing.
        if (UnitySingleton<GameStateMediator>.Instance == null || UnitySingleton<GameStateMediator>.Instance.Root == null)
        {
            return;
        }
        UnitySingleton<GameStateMediator>.Instance.Root.ChangeState(stateName);
    }

    protected override void Awake()
    {
        base.Awake();
        Root = GetComponent<GameState>();
    }

	// Use this for initialization
    private void Start()
    {
        if (Root != null)
        {
            Root.Enter();
        }
    }

    public void EnterStateNotify(GameState state)
    {
        if (OnEnterStateNotify != null)
        {
            OnEnterStateNotify(state);
        }
    }

    public void LeaveStateNotify(GameState state)
    {
        if (OnLeaveStateNotify != null)
        {
            OnLeaveStateNotify(state);
        }
    }



}
