/*
 * A pooled pickup that spins when it starts and reacts to trigger colliders. An active player
 * collecting it raises a CollectedItemEvent, plays its sound and returns it to the pool; a soccer
 * ball is first knocked away. A kill zone simply returns it. A PlayerManager-tagged trigger can
 * start pulling it toward the active player, recolour it to rainbow, or swap it for a pooled coin.
 * While a pull target is set, Update moves it closer each frame.
 */
using UnityEngine;

public class Collectible : PoolableObject {

    public ItemType type;
    public bool hasColour;
	[Tooltip("Is relevant when has Colour is true")]
	public ItemColour colour;
	public int materialIndex;
	public Material materialBlue;
	public Material materialGreen;
	public Material materialRed;
	public Material materialYellow;
	public Material materialRainbow;

	/// <summary>
	/// A non-null value means the item is being pulled; every path that returns the item to the
	/// pool clears it first.
	/// </summary>
	private Transform moveTowards;
	/// <summary>
	/// Squared distance when the pull began, used to scale the pull speed.
	/// </summary>
	private float distanceToMagnet;

    private void Start() {
		Rigidbody rb = GetComponentInChildren<Rigidbody>();
		// If X rotation is frozen, spin only about Y. Otherwise apply random integer torque on all
		// axes, each from -10 to 9.
		if((rb.constraints & RigidbodyConstraints.FreezeRotationX) != 0) {
			rb.AddTorque(0, -10, 0, ForceMode.Impulse);
		}
		else {
			rb.AddTorque(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10), ForceMode.Impulse);
		}
    }

	public void Update() {
		if (moveTowards) {
			// Speed is 2 divided by the ratio of the current squared distance to the starting one.
			// With a start of 4: at 4 the speed is 2, and at 1 it is 8, so the pull speeds up as
			// the item closes in.
			float speed = 2 / ((transform.position - moveTowards.position).sqrMagnitude / distanceToMagnet);
			transform.position = Vector3.Lerp(transform.position, moveTowards.position, Time.deltaTime * speed);
			// Once within 0.1 units (0.01 squared), the target is fetched again so the pull
			// follows whichever player is now active.
			if ((transform.position - moveTowards.position).sqrMagnitude < 0.01f) {
				moveTowards = FindObjectOfType<PlayerManager>().GetActivePlayer();
			}
		}
	}

    private void OnTriggerEnter(Collider enteredCollider)
    {
		if(enteredCollider.CompareTag("Player")) {

			Player collectingPlayer = enteredCollider.GetComponent<Player>();

			// Inactive players pass through without collecting.
			if (collectingPlayer.active) {
				if(type == ItemType.SoccerBall) {
					EventManager.instance.Raise(new Floaties.Events.CollectedItemEvent(type, colour, collectingPlayer.originalColour));
					GetComponent<AudioSource>().PlayClipAtPoint(transform.position);

					//#victory soccer fly
					moveTowards = null;
					Rigidbody rb = GetComponentInChildren<Rigidbody>();
					rb.constraints = RigidbodyConstraints.None;
					// The push points from the player to the ball, with z dropped so it stays in
					// the XY plane, and is normalised to an impulse of 1.
					Vector3 force = transform.position - enteredCollider.transform.position;
					force = new Vector3(force.x, force.y, 0);
					rb.AddForce(force.normalized, ForceMode.Impulse);
					// The collider is disabled so the flying ball cannot trigger again; unlike the
					// other paths, ReturnToPool is given 1.
					GetComponent<Collider>().enabled = false;
					ReturnToPool(1);
				} else {
					EventManager.instance.Raise(new Floaties.Events.CollectedItemEvent(type, colour, collectingPlayer.originalColour));
					if (type == ItemType.Item) {
						// Only ItemType.Item adds to DataManager's collected count; other
						// non-soccer types only raise the event.
						DataManager.Instance.ItemCollected();
					}
					GetComponent<AudioSource>().PlayClipAtPoint(transform.position);

					moveTowards = null;
					ReturnToPool();
				}
            }
        }
		else if(enteredCollider.CompareTag("KillZone")) {
			moveTowards = null;
			ReturnToPool();
		}
		else if(enteredCollider.CompareTag("PlayerManager")) {
			ItemMagnet magnet = enteredCollider.GetComponent<ItemMagnet>();
			// A magnet pulls only the item type it names in attracts.
			if (magnet && magnet.attracts == type) {
				moveTowards = enteredCollider.GetComponent<PlayerManager>().GetActivePlayer();
				// GetActivePlayer can give null; the start distance is then not set, and Update
				// does nothing while moveTowards is null.
				if (moveTowards) {
					distanceToMagnet = (transform.position - moveTowards.position).sqrMagnitude;
				}
			}

			ItemChanger changer = enteredCollider.GetComponent<ItemChanger>();
			if (changer) {
				// An Item changer keeps the type but sets the colour to Rainbow. A Coin changer
				// spawns a pooled coin in this item's place, and coins are left alone.
				if (changer.changesItemTo == ItemType.Item) {
					colour = ItemColour.Rainbow;
					Recolour();
				}
				else if (changer.changesItemTo == ItemType.Coin && type != ItemType.Coin) {
					Collectible coinPrefab = CollectibleList.Instance.typePrefab[ItemType.Coin];
					Collectible coin = coinPrefab.GetPooledInstance<Collectible>();
					coin.transform.position = transform.position;
					moveTowards = null;
					ReturnToPool();
				}
			}
		}
    }

	/// <summary>
	/// Runs only when hasColour is true. It replaces the material at materialIndex, keeps the old
	/// one for an unmatched colour, then calls Set on the child SetScale.
	/// </summary>
	public void Recolour() {
		if (hasColour) {
			MeshRenderer mr = GetComponentInChildren<MeshRenderer>();
			Material[] materials = mr.sharedMaterials;

			switch (colour) {
				case ItemColour.Blue:
					materials[materialIndex] = materialBlue;
					break;
				case ItemColour.Green:
					materials[materialIndex] = materialGreen;
					break;
				case ItemColour.Red:
					materials[materialIndex] = materialRed;
					break;
				case ItemColour.Yellow:
					materials[materialIndex] = materialYellow;
					break;
				case ItemColour.Rainbow:
					materials[materialIndex] = materialRainbow;
					break;
				default:
					break;
			}
			mr.sharedMaterials = materials;
			GetComponentInChildren<SetScale>().Set();
		}
	}
}
