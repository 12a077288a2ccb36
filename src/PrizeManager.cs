using System;
using UnityEngine;

/// <summary>
/// The gift scene: draws a prize tier, presents its gift, and pays it once the gift is opened.
/// </summary>
public class PrizeManager : MonoBehaviour
{
    public CharacterGift gift;
    public CoinPrizeManager coinPrize;

    void Start()
    {
        Array tiers = Enum.GetValues(typeof(PrizeTier));
        gift.Show((PrizeTier)tiers.GetValue(UnityEngine.Random.Range(0, tiers.Length)));
    }

    public void GetPrize(PrizeTier tier)
    {
        DataManager data = Singleton<DataManager>.Instance;
        Singleton<CoinManager>.Instance.AddAmount((int)tier);
        data.giftsOpened++;
        data.lastGiftOpened = UnbiasedTime.Instance.UtcNow().Ticks;
        coinPrize.ShowMoney((int)tier, data.giftsOpened);
    }
}
