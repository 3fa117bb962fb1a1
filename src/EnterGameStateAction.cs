/*
 * On entry, enters each name in GameStateNames in order; subclasses delay this and call
 * EnterGameState themselves.
 */
using UnityEngine;

public class EnterGameStateAction : GameStateAction
{
    public string[] GameStateNames;

    protected override void OnEnter()
    {
        EnterGameState();
    }

    public void EnterGameState()
    {
        foreach (string gameStateName in GameStateNames)
        {
            ChangeGameState(gameStateName);
        }
    }
    protected virtual void ChangeGameState(string gameStateName)
    {
        if (string.IsNullOrEmpty(gameStateName) == true)
        {
            return;
        }
        // A name starting with two dots enters a sibling through the parent state, so "../Menu"
        // skips three characters and enters Menu.
        if (gameStateName[0] == '.' && gameStateName[1] == '.')
        {
            string nextStateName = gameStateName.Substring(3);
            Manager.Parent.EnterChildState(nextStateName);
            return;
        }

        // A leading slash resolves from the root, so "/Game/Level" becomes
        // ChangeState("Game/Level"); other names are children of this action's state.
        if (gameStateName[0] != '/')
        {
            Manager.EnterChildState(gameStateName);
        }
        else
        {
            UnitySingleton<GameStateMediator>.Instance.Root.ChangeState(gameStateName.Substring(1));
        }
    }


}
