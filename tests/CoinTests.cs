/*
 * Checks that CoinManager writes a change to DataManager's balance at once while its Text display
 * counts toward the new balance over later frames, and that the count ends in the same span when
 * Time.timeScale is halved.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinTests : SceneTest
{
    [Fact]
    public void AddAndSubstractStoreTheBalanceAndCountTheDisplayToIt()
    {
        DataManager data = Host.Create<DataManager>("Data", d => d.balance = 100);
        CoinManager coins = Host.Create<CoinManager>("Coins", c => c.display = Host.Create<Text>("Balance"));
        Assert.Equal("100", coins.display.text);

        coins.AddAmount(10);
        Assert.Equal(110, data.balance);
        // Right after the change the display has taken one step, from 100 to 101; one more second
        // of Host time brings it to 110.
        Assert.Equal("101", coins.display.text);
        Host.Run(1, 0.01f);
        Assert.Equal("110", coins.display.text);

        coins.SubstractAmount(30);
        Assert.Equal(80, data.balance);
        Host.Run(1, 0.01f);
        Assert.Equal("80", coins.display.text);
        Object.Destroy(data.gameObject); // a scene load: the next DataManager reads the stored balance
        Assert.Equal(80, DataManager.Instance.balance);
    }

    [Fact]
    public void TheCountTakesHalfARealSecondAlsoInSlowMotion()
    {
        Host.Create<DataManager>("Data", d => d.balance = 100);
        CoinManager coins = Host.Create<CoinManager>("Coins", c => c.display = Host.Create<Text>("Balance"));
        Time.timeScale = 0.5f;
        coins.SubstractAmount(10);
        // With timeScale 0.5 the count is still running after 0.4 s of Host time and has finished
        // by 0.6 s, so slow motion does not stretch it.
        Host.Run(0.4f, 0.01f);
        Assert.NotEqual("90", coins.display.text);
        Host.Run(0.2f, 0.01f);
        Assert.Equal("90", coins.display.text);
    }
}
