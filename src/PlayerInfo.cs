using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a character's level and what its ability does at that level.
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    public Text level;
    public Text ability;

    public void GetInfo(int id, int abilityID)
    {
        DataManager.CharacterData data = Singleton<DataManager>.Instance.getCharactersData(id);
        level.text = data.level.ToString();
        // Level 0 shows the first row of values; the top level has no next one.
        ability.text = Singleton<RPGManager>.Instance.GetDescription(abilityID, Mathf.Min(data.level + 1, 5));
    }
}
