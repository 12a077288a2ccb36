using UnityEngine;
using Floaties.Events;

/// <summary>
/// Watches which kind of input was used last: touch, a pad, or mouse and keyboard. A new kind is
/// announced with InputChangeEvent.
/// </summary>
public class InputVariant : MonoBehaviour
{
    public static InputMethod variant;

    void Update()
    {
        InputMethod used = variant;
        if (Input.touchCount > 0)
            used = InputMethod.TOUCH;
        else if (Singleton<PadController>.Instance.anyKeyDown())
            used = InputMethod.CONTROLLER;
        else if (Input.anyKeyDown)
            used = InputMethod.MOUSEKEYBOARD;

        if (used != variant)
        {
            variant = used;
            EventManager.instance.Raise(new InputChangeEvent(used));
        }
    }
}
