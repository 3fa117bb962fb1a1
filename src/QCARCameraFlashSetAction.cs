/*
 * Sets the camera torch on or off, as IsOpen says, on state enter or on click.
 */
using UnityEngine;

public class QCARCameraFlashSetAction : GameStateAction
{
    public bool IsOpen;

    protected override void OnEnter()
    {
        CameraDevice.Instance.SetFlashTorchMode(IsOpen);
    }

    // only use the unity ui button
    private void OnClick()
    {
        CameraDevice.Instance.SetFlashTorchMode(IsOpen);
    }

}
