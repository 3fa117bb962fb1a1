/*
 * Checks InputHelper on each update for the Escape key, then enters GameStateNames.
 */
using UnityEngine;

public class WaitExitAction : EnterGameStateAction {

	protected override void OnEnter () 
	{

    }

	protected override void OnUpdate () 
	{
        if (UnitySingleton<InputHelper>.Instance.GetKey(KeyCode.Escape))
        {
			EnterGameState();
        }
	}

}
