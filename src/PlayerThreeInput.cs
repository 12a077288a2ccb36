/*
 * Maps inputs for a three-player game in which the third player owns both GameInput inputs three
 * and four. Players one and two read their pad, key or GameInput value as in the four-player
 * mapping. Player three's press is the sum of inputs three and four clamped to 0..1, and its
 * position prefers input three. Player four never presses and sits at (-1,-1).
 */
using UnityEngine;

public class PlayerThreeInput : MultiplayerInput {

    public override int GetPlayerOne()
    {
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
        // The clamp turns both inputs held at once into 1 rather than 2.
        return Mathf.Clamp(Singleton<GameInput>.Instance.input3.value + Singleton<GameInput>.Instance.input4.value, 0, 1);
    }

    public override int GetPlayerFour()
    {
        return 0;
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
        // An x of -1 or less means input three has no position, so input four's is used.
        if (Singleton<GameInput>.Instance.input3.position.x > -1)
            return Singleton<GameInput>.Instance.input3.position;
        else
            return Singleton<GameInput>.Instance.input4.position;
    }

    public override Vector2 GetPositionPlayerFour()
    {
        return new Vector2(-1,-1);
    }
}
