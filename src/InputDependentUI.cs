/*
 * Keeps its object active only while the current input method is one of those ticked. It checks
 * again when enabled, at Start and on every input change event. The listener is removed in
 * OnDestroy rather than OnDisable, so an object that hid itself still hears the change that should
 * bring it back.
 */
using UnityEngine;
using Floaties.Events;

public class InputDependentUI : MonoBehaviour
{
	public bool onTouch;
	public bool onKeyboard;
	public bool onController;

	public void OnEnable() 
	{
		EventManager.instance.AddListener<InputChangeEvent> (OnInputChange);
		DoActivationCheck (InputVariant.variant);
	}

	public void OnDestroy ()
	{
        EventManager.instance.RemoveListener<InputChangeEvent>(OnInputChange);
    }

	void Start ()
	{
		DoActivationCheck (InputVariant.variant);
	}

	private void OnInputChange (InputChangeEvent e)
	{
		DoActivationCheck (e.inputMethod);
	}

	private void DoActivationCheck (InputMethod inputMethod)
	{
		if ((inputMethod == InputMethod.CONTROLLER && onController) ||
		    (inputMethod == InputMethod.MOUSEKEYBOARD && onKeyboard) ||
		    (inputMethod == InputMethod.TOUCH && onTouch)) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}

}
