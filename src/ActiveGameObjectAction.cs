/*
 * Shows TargetObject while its game state is entered and hides it on leave; a missing target is
 * ignored.
 */
using UnityEngine;

public class ActiveGameObjectAction : GameStateAction
{
    public GameObject TargetObject;

    protected override void OnEnter()
    {
        if (TargetObject == null)
        {
            return;
        }
        TargetObject.SetActive(true);
    }

    protected override void OnLeave()
    {
        if (TargetObject == null)
        {
            return;
        }
        TargetObject.SetActive(false);
    }



}
