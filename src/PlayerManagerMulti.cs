using System.Collections.Generic;
using System.Linq;
using Floaties.Events;

/// <summary>
/// Multiplayer: the seats' input for the number of players, and the order in which they crash.
/// The game is over when one player is left.
/// </summary>
public class PlayerManagerMulti : PlayerManager
{
    public int NumberOfPlayers = 2;
    public MultiplayerInput input;

    private List<Player> finalOrder = new List<Player>();

    protected override void OnGameStarted(GameStartEvent e)
    {
        base.OnGameStarted(e);
        finalOrder.Clear();
        if (NumberOfPlayers == 2)
            input = gameObject.AddComponent<PlayerTwoInput>();
        else if (NumberOfPlayers == 3)
            input = gameObject.AddComponent<PlayerThreeInput>();
        else
            input = gameObject.AddComponent<PlayerFourInput>();
    }

    public override void PlayerCrashed(Player player)
    {
        player.active = false;
        crashes++;
        finalOrder.Add(player);
        List<Player> left = ActivePlayers();
        if (left.Count <= 1)
        {
            running = false;
            finalOrder.AddRange(left);
            EventManager.instance.Raise(new GameOverEvent());
        }
    }

    /// <summary>
    /// Character names in the order the players went out; the last is the winner.
    /// </summary>
    public List<string> GetFinalOrder()
    {
        return finalOrder.Select(p => p.name).ToList();
    }

    public List<int> GetFinalColoursOrder()
    {
        return finalOrder.Select(p => (int)p.originalColour).ToList();
    }
}
