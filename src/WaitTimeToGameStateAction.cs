/*
 * Enters GameStateNames on an update more than delayTime seconds after EnterTime.
 */
using UnityEngine;

public class WaitTimeToGameStateAction : EnterGameStateAction
{

	public float delayTime;

	protected override void OnEnter()
	{
	}

	protected override void OnUpdate()
	{
		if (Time.time - EnterTime > delayTime)
		{
			EnterGameState();
		}
	}

}
