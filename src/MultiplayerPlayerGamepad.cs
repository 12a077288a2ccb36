using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One lobby slot: the claiming pad's name and its ready mark.
/// </summary>
public class MultiplayerPlayerGamepad : MonoBehaviour
{
    public Text padName;
    public GameObject readyMark;

    public void Activate(int controllerId, bool active = true)
    {
        padName.text = Singleton<PadController>.Instance.GetName(controllerId);
        gameObject.SetActive(active);
    }

    public void Ready(bool ready)
    {
        readyMark.SetActive(ready);
    }
}
