/*
 * Applies FrameRate as the application's target frame rate in Awake, before any Start runs.
 */
using UnityEngine;

public class ApplicationFrameRate : MonoBehaviour
{
    public int FrameRate = 45;

    void Awake()
    {
        Application.targetFrameRate = FrameRate;
    }
}
