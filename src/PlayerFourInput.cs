/*
 * Reads presses and positions for four separate players. Each press getter returns 1 when the
 * player's assigned pad holds button A (an ID below 0 means no pad) or when that player's key is
 * held (A, L, U or V). Otherwise it passes through the matching GameInput value. Positions come
 * straight from GameInput inputs one to four.
 */
using UnityEngine;

public class PlayerFourInput : MultiplayerInput {

    public override int GetPlayerOne()
    {
        // The Config.playerControllerIDs index is the player number minus one, in the packed order
        // the lobby writes when the game starts.
        if (Config.playerControllerIDs[0] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[0], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.A))
            return 1;
        return Singleton<GameInput>.Instance.input1.value;
    }

    public override int GetPlayerTwo()
    {
        if (Config.playerControllerIDs[1] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[1], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.L))
            return 1;
        return Singleton<GameInput>.Instance.input2.value;
    }

    public override int GetPlayerThree()
    {
        if (Config.playerControllerIDs[2] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[2], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.U))
            return 1;
        return Singleton<GameInput>.Instance.input3.value;
    }

    public override int GetPlayerFour()
    {
        if (Config.playerControllerIDs[3] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[3], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.V))
            return 1;
        return Singleton<GameInput>.Instance.input4.value;
    }

    public override Vector2 GetPositionPlayerOne()
    {
        return Singleton<GameInput>.Instance.input1.position;
    }

    public override Vector2 GetPositionPlayerTwo()
    {
        return Singleton<GameInput>.Instance.input2.position;
    }

    public override Vector2 GetPositionPlayerThree()
    {
        return Singleton<GameInput>.Instance.input3.position;
    }

    public override Vector2 GetPositionPlayerFour()
    {
        return Singleton<GameInput>.Instance.input4.position;
    }
}
