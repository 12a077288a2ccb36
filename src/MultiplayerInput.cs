using UnityEngine;

/// <summary>
/// What each of the four seats presses, and where its touch is ((-1,-1) for none).
/// </summary>
public abstract class MultiplayerInput : MonoBehaviour
{
    public abstract int GetPlayerOne();
    public abstract int GetPlayerTwo();
    public abstract int GetPlayerThree();
    public abstract int GetPlayerFour();
    public abstract Vector2 GetPositionPlayerOne();
    public abstract Vector2 GetPositionPlayerTwo();
    public abstract Vector2 GetPositionPlayerThree();
    public abstract Vector2 GetPositionPlayerFour();
}
