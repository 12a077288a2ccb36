/*
 * Swaps materials on a set of renderers and on a second set of dark renderers. Set replaces one
 * chosen slot per renderer and picks a matching dark material from the new material's name.
 * ChangeAllToMaterial overwrites every slot, saves the previous arrays and blocks Set.
 * ChangeAllBack restores the saved arrays and lifts the block, so it must only follow a
 * ChangeAllToMaterial call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeMyMaterial : MonoBehaviour {

	/// <summary>
	/// Parallel to MaterialIndex: renderer i gets its slot MaterialIndex[i] replaced, so
	/// MaterialIndex needs at least as many entries.
	/// </summary>
	public Renderer[] myRenderer;
	public int[] MaterialIndex;
	/// <summary>
	/// Parallel to MaterialIndexDark in the same way as myRenderer and MaterialIndex.
	/// </summary>
	public Renderer[] myRendererDark;
	public int[] MaterialIndexDark;

	public Material darkBlue;
	public Material darkGreen;
	public Material darkRed;
	public Material darkYellow;

	/// <summary>
	/// Set by ChangeAllToMaterial and cleared by ChangeAllBack; while it is true, Set does nothing,
	/// so the override cannot be overwritten.
	/// </summary>
	private bool block;
	List<Material[]> backupMaterials;
	List<Material[]> backupMaterialsDark;

    public void Set (Material newMaterial) {
		if(!block) {
			for (int i = 0; i < myRenderer.Length; i++) {
				// The edited array is assigned back to the renderer, because changing the read
				// array alone does not update the renderer.
				Material[] materials = myRenderer[i].sharedMaterials;
				materials[MaterialIndex[i]] = newMaterial;
				myRenderer[i].sharedMaterials = materials;
			}

			if (myRendererDark.Length > 0) {
				// The dark material is chosen by a substring of the new material's name, tested in
				// the order Blue, Green, Red, Yellow with the first match winning. For example,
				// "BlueShiny" gives darkBlue. A name with none of these leaves the dark renderers
				// as they were.
				if (newMaterial.name.Contains("Blue")) {
					for (int i = 0; i < myRendererDark.Length; i++) {
						Material[] materials = myRendererDark[i].sharedMaterials;
						materials[MaterialIndexDark[i]] = darkBlue;
						myRendererDark[i].sharedMaterials = materials;
					}
				}
				else if (newMaterial.name.Contains("Green")) {
					for (int i = 0; i < myRendererDark.Length; i++) {
						Material[] materials = myRendererDark[i].sharedMaterials;
						materials[MaterialIndexDark[i]] = darkGreen;
						myRendererDark[i].sharedMaterials = materials;
					}
				}
				else if (newMaterial.name.Contains("Red")) {
					for (int i = 0; i < myRendererDark.Length; i++) {
						Material[] materials = myRendererDark[i].sharedMaterials;
						materials[MaterialIndexDark[i]] = darkRed;
						myRendererDark[i].sharedMaterials = materials;
					}
				}
				else if (newMaterial.name.Contains("Yellow")) {
					for (int i = 0; i < myRendererDark.Length; i++) {
						Material[] materials = myRendererDark[i].sharedMaterials;
						materials[MaterialIndexDark[i]] = darkYellow;
						myRendererDark[i].sharedMaterials = materials;
					}
				}
			}
		}
    }

	public void ChangeAllToMaterial(Material newMaterial) {
		block = true;
		backupMaterials = new List<Material[]>();
		for(int i = 0; i < myRenderer.Length; i++) {
			// The backup comes from its own read of sharedMaterials, separate from the array that
			// is edited and assigned below.
			backupMaterials.Add(myRenderer[i].sharedMaterials);
			Material[] materials = myRenderer[i].sharedMaterials;
			for(int j = 0; j < materials.Length; j++) {
				materials[j] = newMaterial;
			}
			myRenderer[i].sharedMaterials = materials;
		}

		// The dark backup list is only built when dark renderers exist; ChangeAllBack's dark loop
		// then runs zero times.
		if(myRendererDark.Length > 0) {
			backupMaterialsDark = new List<Material[]>();
			for(int i = 0; i < myRendererDark.Length; i++) {
				backupMaterialsDark.Add(myRendererDark[i].sharedMaterials);
				Material[] materials = myRendererDark[i].sharedMaterials;
				for(int j = 0; j < materials.Length; j++) {
					materials[j] = newMaterial;
				}
				myRendererDark[i].sharedMaterials = materials;
			}
		}
	}

	/// <summary>
	/// Restores by position, so backup i belongs to renderer i; the renderer arrays must not change
	/// between the two calls.
	/// </summary>
	public void ChangeAllBack() {
		for (int i = 0; i < myRenderer.Length; i++) {
			myRenderer[i].sharedMaterials = backupMaterials[i];
		}
		for (int i = 0; i < myRendererDark.Length; i++) {
			myRendererDark[i].sharedMaterials = backupMaterialsDark[i];
		}
		block = false;
	}

}
