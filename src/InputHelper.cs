/*
 * Singleton that reports whether a key is held, through Unity's Input.GetKey.
 */
using UnityEngine;

public class InputHelper : UnitySingleton<InputHelper>
{
    public bool GetKey(KeyCode key)
    {
        return Input.GetKey(key);
    }
}
