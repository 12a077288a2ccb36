/*
 * Presents a gift for a prize and opens it. Show stores the prize, activates the presented gift,
 * enables its tap handler and hides the pinned gift nearest to it. Open plays the "Open"
 * animation, disables tapping and after 0.6 s hands the prize to the prize panel. Restore puts the
 * presented gift back at its fixed local position, hides it and shows the hidden pinned gift
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterGift : MonoBehaviour
{
    public Transform[] gifts;

    public Animator presentedGift;
    public PrizeManager panelPrize;

    private PrizeTier prize;
    private GameObject nearest;
    private Vector3 originalPosition = new Vector3(0.0016f, 0.812f, -0.2f);

    public void Show(PrizeTier prize)
    {
        this.prize = prize;
        presentedGift.gameObject.SetActive(true);
        presentedGift.GetComponent<GiftClick>().enabled = true;

        nearest = FindPinnedGift();
        nearest.SetActive(false);        
    }

    public void Restore()
    {
        presentedGift.transform.localPosition = originalPosition;
        presentedGift.gameObject.SetActive(false);
        if (nearest)
            nearest.SetActive(true);
    }

    public void Open()
    {
        presentedGift.SetTrigger("Open");
        presentedGift.GetComponent<GiftClick>().enabled = false;
        // Invoke finds the method by its name string, so renaming InvokePanel breaks this call.
        Invoke("InvokePanel", 0.6f);
    }
    private void InvokePanel()
    {
        panelPrize.GetPrize(prize);
    }

    private GameObject FindPinnedGift(){
        GameObject nearest = null;
        float distance = float.PositiveInfinity; // distance to the nearest Gift
        float tempDistance = 0;

        for (int i = 0; i < gifts.Length; i++)
        {
            tempDistance = (presentedGift.transform.position - gifts[i].position).sqrMagnitude;
            // Strict less-than keeps the first of equally near gifts; squared distances rank the
            // same as real ones without a square root.
            if (tempDistance < distance)
            {
                distance = tempDistance;
                nearest = gifts[i].gameObject;
            }
        }
        return nearest;
    }
}
