/*
 * Maps inputs for a two-player game played on four input slots. Slots one and two both answer to
 * the first pad, key A and GameInput inputs one plus two, while slots three and four answer to the
 * second pad, key L and inputs three plus four. Each sum is clamped to 0..1. GetPositionPlayerOne
 * and GetPositionPlayerTwo give the first and second player's positions, each preferring the lower
 * input when its x is above -1; the other positions are (-1,-1).
 */
using UnityEngine;

public class PlayerTwoInput : MultiplayerInput {

    public override int GetPlayerOne()
    {
        if (Config.playerControllerIDs[0] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[0], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.A))
            return 1;
        // The clamp turns both inputs held, 1 + 1 = 2, into 1.
        return Mathf.Clamp(Singleton<GameInput>.Instance.input1.value + Singleton<GameInput>.Instance.input2.value, 0, 1);
    }

    public override int GetPlayerTwo()
    {
        // This reads the same source as GetPlayerOne, so both slots report the first player
        // together.
        if (Config.playerControllerIDs[0] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[0], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.A))
            return 1;
        return Mathf.Clamp(Singleton<GameInput>.Instance.input1.value + Singleton<GameInput>.Instance.input2.value, 0, 1);
    }

    public override int GetPlayerThree()
    {
        if (Config.playerControllerIDs[1] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[1], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.L))
            return 1;
        return Mathf.Clamp(Singleton<GameInput>.Instance.input3.value + Singleton<GameInput>.Instance.input4.value, 0, 1);
    }

    public override int GetPlayerFour()
    {
        // This reads the same source as GetPlayerThree, so slots three and four move together for
        // the second player.
        if (Config.playerControllerIDs[1] >= 0 && Singleton<PadController>.Instance.isDown(Config.playerControllerIDs[1], ControllerButtons.BUTA))
            return 1;
        if (Input.GetKey(KeyCode.L))
            return 1;
        return Mathf.Clamp(Singleton<GameInput>.Instance.input3.value + Singleton<GameInput>.Instance.input4.value, 0, 1);
    }

    public override Vector2 GetPositionPlayerOne() {        
            if (Singleton<GameInput>.Instance.input1.position.x > -1)
                return Singleton<GameInput>.Instance.input1.position;
            else
                return Singleton<GameInput>.Instance.input2.position;
    }

    public override Vector2 GetPositionPlayerTwo()
    {
        if (Singleton<GameInput>.Instance.input3.position.x > -1)
            return Singleton<GameInput>.Instance.input3.position;
        else
            return Singleton<GameInput>.Instance.input4.position;
    }

    public override Vector2 GetPositionPlayerThree()
    {
        return new Vector2(-1,-1);
    }

    public override Vector2 GetPositionPlayerFour()
    {
        return new Vector2(-1,-1);
    }
}
