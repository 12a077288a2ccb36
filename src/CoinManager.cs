/*
 * Keeps the coin balance in a static field, loads it from DataManager on Awake, and writes it back
 * after every add or subtract. Each change also starts a coroutine that steps the text display one
 * unit at a time from the old value to the new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : Singleton<CoinManager>
{
    public Text display;
    private static int balance;

    public int CurrentBalance
    {
        get
        {
            return balance;
        }

        set
        {
            balance = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        CurrentBalance = DataManager.Instance.balance;
        display.text = CurrentBalance.ToString();
    }

    public void SubstractAmount(int amount)
    {
        CurrentBalance -= amount;
        // The start value is rebuilt by undoing the change, so the count begins at the balance
        // before the call.
        StartCoroutine(BalanceDisplayCount(CurrentBalance + amount, CurrentBalance));
        DataManager.Instance.balance = CurrentBalance;
    }

    public void AddAmount(int amount)
    {
        CurrentBalance += amount;
        StartCoroutine(BalanceDisplayCount(CurrentBalance - amount, CurrentBalance));
        DataManager.Instance.balance = CurrentBalance;
    }

    /// <summary>
    /// Waits timeScale × 0.5 / distance before each step. For example, 100 to 110 waits 0.05 ×
    /// timeScale before each of ten steps. When from equals to, the loop runs no steps.
    /// </summary>
    private IEnumerator BalanceDisplayCount(int from, int to)
    {
        if (from < to)
        {
            WaitForSeconds wait = new WaitForSeconds(Time.timeScale * 0.5f / (to - from));
            for (int i = from + 1; i <= to; i++)
            {
                display.text = i.ToString();
                yield return wait;
            }
        }
        else
        {
            WaitForSeconds wait = new WaitForSeconds(Time.timeScale * 0.5f / (from - to));
            for (int i = from - 1; i >= to; i--)
            {
                display.text = i.ToString();
                yield return wait;
            }
        }
    }
}
