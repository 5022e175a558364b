/*
 * Lets the keyboard press the charge buttons that are enabled on screen: each frame, Space going
 * down presses every registered button and Space coming up releases it, as the pointer would.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandleManager : Singletone<HandleManager>
{
    private List<DSBaseButton> HandleList = new List<DSBaseButton>();

    public void AddHandle(DSBaseButton button)
    {
        if (!HandleList.Contains(button))
        {
            HandleList.Add(button);
        }
    }

    public void RemoveHandle(DSBaseButton button)
    {
        HandleList.Remove(button);
    }

    public void HandleGameController()
    {
        foreach (DSBaseButton button in HandleList.ToArray())
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                button.OnPointerDown(null);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                button.OnPointerUp(null);
            }
        }
    }
}
