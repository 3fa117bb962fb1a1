/*
 * On a UI click, switches between the front and back cameras. It stops the image tracker and the
 * camera, reinitializes the camera in the other direction, then starts both again.
 */
using UnityEngine;

public class QCARCameraSwap : MonoBehaviour
{

    // only use the unity button
    private void OnClick()
    {
        TrackerManager.Instance.GetTracker<ImageTracker>().Stop();
        CameraDevice.CameraDirection currentDirection = CameraDevice.Instance.GetCameraDirection();
        CameraDevice.Instance.Stop();
        CameraDevice.Instance.Deinit();
        // A default direction counts as back, so it switches to front.
        if (currentDirection == CameraDevice.CameraDirection.CAMERA_BACK ||
            currentDirection == CameraDevice.CameraDirection.CAMERA_DEFAULT)
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_FRONT);
        }
        else
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
        }
        CameraDevice.Instance.Start();
        TrackerManager.Instance.GetTracker<ImageTracker>().Start();
    }

}
