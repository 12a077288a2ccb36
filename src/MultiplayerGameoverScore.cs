/*
 * On game over, places up to three character models on the podium spots, each above a plaque in
 * that player's colour. The third plaque is hidden when fewer than three players took part.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Floaties.Events;

public class MultiplayerGameoverScore : MonoBehaviour
{
	public Transform[] spots;
	public Image[] plaques;
	public Color32[] colours;

	private void OnEnable()
	{
		EventManager.instance.AddListener<GameOverEvent>(OnGameOver);
	}

	private void OnDisable()
	{
		EventManager.instance.RemoveListener<GameOverEvent>(OnGameOver);
	}

	void OnGameOver(GameOverEvent e)
	{
		List<string> order = FindObjectOfType<PlayerManagerMulti>().GetFinalOrder();
		List<int> coloursOrder = FindObjectOfType<PlayerManagerMulti>().GetFinalColoursOrder();

		// The final order is read from its end, so its last entry goes to spot 0, and the loop
		// stops after three spots.
		for(int i = order.Count-1, j = 0; i >=0 && j < 3; i--, j++)
		{
			GameObject model = Instantiate(Resources.Load("Characters/"+order[i])) as GameObject;
			model.transform.SetParent(spots[j], false);
			// Each child is moved to the UI layer as well, because setting a layer changes only
			// one object.
			SetLayerRecursive(model.transform, LayerMask.NameToLayer("UI"));
			Animator anim = model.GetComponentInChildren<Animator>();
			if(anim != null)
			{
				// Unscaled time keeps the model animating whatever the game's time scale is.
				anim.updateMode = AnimatorUpdateMode.UnscaledTime;
			}

			plaques[j].color = colours[coloursOrder[i]];
		}
		plaques[2].gameObject.SetActive(order.Count > 2);
	}

	void SetLayerRecursive(Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		foreach(Transform t in trans)
			SetLayerRecursive(t, layer);
	}
}
