/// <summary>
/// A playable character: its ability row in the RPG table and the name of its item image.
/// </summary>
[System.Serializable]
public class CharacterInfo
{
    public int ID;
    public string Name;
    public int AbilityID;
    public string CollectedItem;
}
