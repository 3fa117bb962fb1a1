/*
 * Lets callers end the app through Unity's Application.Quit.
 */
using UnityEngine;

public static class ApplicationExit
{
    public static void Quit()
    {
        Application.Quit();
    }
}
