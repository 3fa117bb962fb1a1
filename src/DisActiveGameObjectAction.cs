/*
 * Hides TargetObject while its game state is entered; on leave it is shown again unless
 * OnLeaveReset is false.
 */
using UnityEngine;

public class DisActiveGameObjectAction : GameStateAction
{
    public GameObject TargetObject;
    public bool OnLeaveReset = true;

    protected override void OnEnter()
    {
        if (TargetObject == null)
        {
            return;
        }
        TargetObject.SetActive(false);
    }

    protected override void OnLeave()
    {
        if (TargetObject == null || OnLeaveReset == false)
        {
            return;
        }
        TargetObject.SetActive(true);
    }

}
