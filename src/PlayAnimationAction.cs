/*
 * Plays TargetAnimation on entry and stops it on leave; on an update where it is no longer
 * playing, it moves to GameStateNames.
 */
using UnityEngine;

public class PlayAnimationAction : EnterGameStateAction {

    public Animation TargetAnimation;

    protected override void OnEnter()
    {
        TargetAnimation.Play();
    }

    protected override void OnLeave()
    {
        TargetAnimation.Stop();
    }

    protected override void OnUpdate()
    {
        if(TargetAnimation.isPlaying == false) {
            EnterGameState();
        }
    }

}
