/*
 * Forms a tree of named states from the scene hierarchy. Each GameState registers its direct child
 * GameStates by object name and hands itself to the GameStateAction components on its own object.
 * Paths such as "Game/Level" are resolved one segment per level by ChangeState and GetGameState.
 * Entering a state marks it Active, notifies the GameStateMediator singleton and then runs its
 * enabled actions, and leaving mirrors this.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameState : MonoBehaviour{

    public bool Active;

    public GameState Parent { get; set; }

    public GameState LastEnterState { get; protected set; }

    protected GameStateAction[] actions;
    /// <summary>
    /// Keyed by child object name; Add throws if two children share a name, so sibling names must
    /// be unique.
    /// </summary>
    protected SortedDictionary<string, GameState> sortedStates = new SortedDictionary<string, GameState>();

    private string fullStateName = string.Empty;

    protected virtual void Awake()
    {
        foreach (Transform tran in transform)
        {
            GameState childState = tran.GetComponent<GameState>();
            if (childState != null)
            {
                childState.Parent = this;
                sortedStates.Add(childState.name, childState);
            }
        }
        // Only actions on this same object are collected, not those on children.
        actions = GetComponents<GameStateAction>();
        foreach (GameStateAction action in actions)
        {
            action.Manager = this;        
        }
    }

    public virtual void ChangeState(string stateName)
    {
        int searchStateNamePos = stateName.IndexOf("/");
        // Splits at the first slash only; a slash at position 0 is not a separator, so the whole
        // name goes to EnterChildState.
        if (searchStateNamePos > 0)
        {
            string firstStateName = stateName.Substring(0, searchStateNamePos);
            string nextStateName = stateName.Substring(searchStateNamePos + 1);
            // An unknown first segment is ignored without a warning.
            if (sortedStates.ContainsKey(firstStateName))
            {
                GameState childState = sortedStates[firstStateName];
                childState.ChangeState(nextStateName);
            }
        }
        else
        {
            EnterChildState(stateName);
        }
    }


    public virtual void EnterChildState(string stateName)
    {
        // Unknown names are ignored, and BeforeEnterChildState lets subclasses veto the entry.
        if (sortedStates.ContainsKey(stateName) == false)
        {
            return;
        }
        
        if (BeforeEnterChildState(stateName) == false)
        {
            return;
        }

        GameState enterState = sortedStates[stateName];
        enterState.Enter();
        LastEnterState = enterState;

        AfterEnterChildState();
    }

    protected virtual bool BeforeEnterChildState(string stateName)
    {
        return true;
    }

    protected virtual void AfterEnterChildState()
    {
        Active = true;
    }

    public virtual void Enter()
    {
        Active = true;
        // Mediator listeners hear of the entry before this state's actions run.
        UnitySingleton<GameStateMediator>.Instance.EnterStateNotify(this);
        OnEnter();   
    }

    protected virtual void OnEnter()
    {
        foreach (GameStateAction action in actions)
        {
            // Disabled actions are skipped on both enter and leave.
            if (action.enabled == true)
            {
                action.Enter();
            }
        }
    }

    public virtual void Leave()
    {
        Active = false;
        UnitySingleton<GameStateMediator>.Instance.LeaveStateNotify(this);
        OnLeave();
    }

    protected virtual void OnLeave()
    {
        foreach (GameStateAction action in actions)
        {
            if (action.enabled == true)
            {
                action.Leave();
            }
        }
    }

    public string GetFullStateName()
    {
        // Built once and cached, with an empty string meaning not yet built, so later renames or
        // reparenting are not reflected.
        if (fullStateName == string.Empty)
        {
            string name = gameObject.name;
            for (GameState currentState = Parent; currentState != null; currentState = currentState.Parent)
            {
                // The root's name is left out: with Root > Game > Level, Level yields
                // "Game/Level", a path that ChangeState on the root accepts.
                if (currentState.Parent == null)
                {
                    break;
                }
                name = currentState.gameObject.name + "/" + name;     
            }
            fullStateName = name;
        }     
        return fullStateName;
    }

    public GameState GetGameState(string stateName)
    {
        int searchStateNamePos = stateName.IndexOf("/");
        if (searchStateNamePos > 0)
        {
            string firstStateName = stateName.Substring(0, searchStateNamePos);
            string nextStateName = stateName.Substring(searchStateNamePos + 1);
            if (sortedStates.ContainsKey(firstStateName))
            {
                GameState childState = sortedStates[firstStateName];
                return childState.GetGameState(nextStateName);
            }
        }
        else
        {
            if (sortedStates.ContainsKey(stateName))
            {
                return sortedStates[stateName];
            }
        }
        // Reached for an unknown segment at any depth, and callers get null.
        Debug.LogWarning("Not Find GameState:" + stateName);
        return null;
    }



}
