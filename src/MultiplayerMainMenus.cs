using UnityEngine;
using Floaties.Events;

public class MultiplayerMainMenus : MonoBehaviour
{
    public GameObject menuTouch;
    public GameObject menuPads;

    public void OnEnable()
    {
        EventManager.instance.AddListener<InputChangeEvent>(OnInputChange);
    }

    public void OnDisable()
    {
        EventManager.instance.RemoveListener<InputChangeEvent>(OnInputChange);
    }

    void OnInputChange(InputChangeEvent e)
    {
        switch (e.inputMethod)
        {
            case InputMethod.CONTROLLER:
                // Shows the pad menu only if the touch menu was shown, so a hidden menu stays hidden
                // across input changes. Touch and mouse and keyboard share the touch menu.
                menuPads.SetActive(menuTouch.activeInHierarchy);
                menuTouch.SetActive(false);
                break;

            case InputMethod.TOUCH:
            case InputMethod.MOUSEKEYBOARD:
                menuTouch.SetActive(menuTouch.activeInHierarchy || menuPads.activeInHierarchy);
                menuPads.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Shows or hides the menu for the current input; the other menu is always hidden.
    /// </summary>
    public void SetActive(bool active)
    {
        switch(InputVariant.variant)
        {
            case InputMethod.CONTROLLER:
                menuPads.SetActive(active);
                menuTouch.SetActive(false);
                break;

            case InputMethod.TOUCH:
            case InputMethod.MOUSEKEYBOARD:
                menuTouch.SetActive(active);
                menuPads.SetActive(false);
                break;
        }
    }
}
