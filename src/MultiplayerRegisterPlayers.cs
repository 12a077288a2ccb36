/*
 * Runs a lobby where up to four pads join, ready up and leave by pressing A and B while this
 * object holds the UI selection. Slot claims live in static lists, so they survive a reload of
 * this screen, and Start re-activates the matching player fields; ready flags do not survive. When
 * the game starts, the claimed controller IDs are packed in slot order into
 * Config.playerControllerIDs and the static lists are reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MultiplayerRegisterPlayers : MonoBehaviour
{

    public MultiplayerPlayerGamepad[] playerFields;
    public PlayerManagerMulti playerManager;
    public GameObject playButton;
    public Button backButton;
    public Image[] dots;

    private int controllerId;
    /// <summary>
    /// Per-slot ready flags belong to this instance, so they start false on each load.
    /// </summary>
    private List<bool> ready = new List<bool> { false, false, false, false };
    /// <summary>
    /// Slot i is taken when assigned[i] is true; assignedIDs[i] then holds its controller ID, and
    /// otherwise holds -1.
    /// </summary>
    private static List<bool> assigned = new List<bool> { false, false, false, false };
    private static List<int> assignedIDs = new List<int> { -1, -1, -1, -1 };

    void OnEnable()
    {
        EventManager.instance.AddListener<Floaties.Events.GameStartEvent>(OnGameStarted);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveListener<Floaties.Events.GameStartEvent>(OnGameStarted);
    }

    void Start()
    {
        for (int i = 0; i < dots.Length; i++)
            dots[i].gameObject.SetActive(false);

        // Update ignores pad input unless this object is the selected one.
        EventSystem.current.SetSelectedGameObject(gameObject);

        for( int i=0;i<assignedIDs.Count;i++)
        if (assignedIDs[i] >= 0)
            playerFields[i].Activate(assignedIDs[i]);

    }

    void Update()
    {
        if (Singleton<PadController>.Instance.isPressed(ControllerButtons.BUTA, out controllerId)
            && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            if (assignedIDs.Contains(controllerId))
            {
                int pindex = assignedIDs.IndexOf(controllerId);
                ready[pindex] = true;
                playerFields[pindex].Ready(true);
            }
            else if (assigned.Contains(false))
            {
                int playerindex = assigned.IndexOf(false);
                assignedIDs[playerindex] = controllerId;
                assigned[playerindex] = true;

                playerFields[playerindex].Activate(controllerId);

                int playersCount = assigned.Where(x => x).Count();
                // The player count and the dots change only while at least two slots are taken.
                if (playersCount >= 2)
                {
                    playerManager.NumberOfPlayers = playersCount;
                    UpdateDots(playersCount);
                }
            }

            CheckActivatePlayButton();
        }
        else if (Singleton<PadController>.Instance.isPressed(ControllerButtons.BUTB, out controllerId)
            && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            if (assignedIDs.Contains(controllerId))
            {
                int pindex = assignedIDs.IndexOf(controllerId);
                // The first B withdraws ready; a second B frees the slot.
                if (ready[pindex])
                {
                    ready[pindex] = false;
                    playerFields[pindex].Ready(false);
                }
                else
                {
                    assignedIDs[pindex] = -1;
                    assigned[pindex] = false;

                    playerFields[pindex].Activate(controllerId, false);

                    int playersCount = assigned.Where(x => x).Count();
                    if (playersCount >= 2)
                    {
                        playerManager.NumberOfPlayers = playersCount;
                        UpdateDots(playersCount);
                    }
                }
                CheckActivatePlayButton();
            }
            else
                backButton.onClick.Invoke();
        }
    }

    private void OnGameStarted(Floaties.Events.GameStartEvent e)
    {
        int j = 0;
        for (int i = 0; i < assignedIDs.Count; i++)
        {
            if (assignedIDs[i] >= 0)
            {
                // Packs IDs in slot order, e.g. assignedIDs {-1, 5, -1, 2} writes 5 to entry 0 and
                // 2 to entry 1; later entries keep their old values.
                Config.playerControllerIDs[j] = assignedIDs[i];
                j++;
            }
        }

        assigned = new List<bool> { false, false, false, false };
        assignedIDs = new List<int> { -1, -1, -1, -1 };
    }

    void CheckActivatePlayButton()
    {
        int playerReadyCount = ready.Where(x => x).Count();
        int playersCount = assigned.Where(x => x).Count();
        // Play shows only when at least two players are ready and every claimed slot is ready,
        // e.g. three joined with two ready keeps it hidden.
        playButton.SetActive(playerReadyCount >= 2 && playerReadyCount == playersCount);
    }

    void UpdateDots(int countAssigned)
    {

        int j = 0;
        // With two players each taken slot gets two dots, at x -200 and -175, so four dots are
        // needed; otherwise each slot gets one dot at x -200. The row y is 75 - 65 * slot, e.g.
        // slot 2 gives -55.
        if (countAssigned == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                if (assigned[i])
                {
                    dots[j].gameObject.SetActive(true);
                    dots[j].rectTransform.localPosition = new Vector3(-200, 75 - 65 * i, 0);
                    j++;
                    dots[j].gameObject.SetActive(true);
                    dots[j].rectTransform.localPosition = new Vector3(-175, 75 - 65 * i, 0);
                    j++;
                }
            }
            for (int i = j; i < dots.Length; i++)
                dots[i].gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                if (assigned[i])
                {
                    dots[j].gameObject.SetActive(true);
                    dots[j].rectTransform.localPosition = new Vector3(-200, 75 - 65 * i, 0);
                    j++;
                }
            }
            for (int i = j; i < dots.Length; i++)
                dots[i].gameObject.SetActive(false);
        }
    }

}
