using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a first launch (no PlayerPrefs) whose objects are all destroyed at its end.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        Engine.Clear();
    }

    /// <summary>
    /// An inactive "Root" with the mediator and a T, logging "+name" on enter and "-name" on leave.
    /// </summary>
    protected T Root<T>() where T : GameState
    {
        GameObject root = Engine.Build("Root", null);
        GameStateMediator mediator = root.AddComponent<GameStateMediator>();
        mediator.OnEnterStateNotify = state => log.Add("+" + state.GetFullStateName());
        mediator.OnLeaveStateNotify = state => log.Add("-" + state.GetFullStateName());
        return root.AddComponent<T>();
    }

    protected static T State<T>(string name, GameState parent) where T : GameState
    {
        return Engine.Build(name, parent.gameObject).AddComponent<T>();
    }

    /// <summary>
    /// Activates the roots and runs the first frame.
    /// </summary>
    protected static void Begin(params Component[] roots)
    {
        foreach (Component root in roots)
        {
            root.gameObject.SetActive(true);
        }
        Engine.Frame();
    }
}
