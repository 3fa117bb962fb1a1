/*
 * Puts ResetTarget at a stored local position and rotation each time the state is entered. With
 * IsTargetOriginPosition, the pose the target had at Start replaces the Inspector values.
 */
using UnityEngine;

public class ResetPositionAction : GameStateAction
{

    public GameObject ResetTarget;
    public bool IsTargetOriginPosition;
	public Vector3 ResetPosition = Vector3.zero;
    public Vector3 ResetRotation = Vector3.zero;

    void Start()
    {
        if (IsTargetOriginPosition && ResetTarget != null)
        {
            ResetPosition = ResetTarget.transform.localPosition;
            // Stored as Euler angles and turned back into a rotation with Quaternion.Euler on
            // entry.
            ResetRotation = ResetTarget.transform.localRotation.eulerAngles;
        }
    }

	protected override void OnEnter()
	{
        if (ResetTarget == null)
        {
            return;
        }
		ResetTarget.transform.localPosition = ResetPosition;
        ResetTarget.transform.localRotation = Quaternion.Euler(ResetRotation);

    }
}
