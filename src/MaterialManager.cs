/*
 * Keeps two inspector lists of materials and, in Awake, builds a parallel cloned list for each
 * through CloneToList. OnDestroy copies the cloned entries back into the inspector lists by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialManager : MonoBehaviour {

	public List<Material> levelMaterialList;
	public List<Material> obstacleMaterialList;

	private List<Material> clonedLevelMaterialList;
	private List<Material> clonedObstacleMaterialList;


	void Awake(){
		this.clonedLevelMaterialList = new List<Material> ();
		this.clonedObstacleMaterialList = new List<Material> ();
		for (int i = 0; i < levelMaterialList.Count; i++) {
			CloneToList (levelMaterialList [i], clonedLevelMaterialList);
		}
		for (int i = 0; i < obstacleMaterialList.Count; i++) {
			CloneToList (obstacleMaterialList [i], clonedObstacleMaterialList);
		}
	}

	private void CloneToList (Material material, List<Material> materialList)
	{
	}

	void OnDestroy(){
		RestoreMaterials (this.clonedLevelMaterialList, levelMaterialList);
		RestoreMaterials (this.clonedObstacleMaterialList, obstacleMaterialList);
	}

	/// <summary>
	/// Copies entry i of clonedList over entry i of actualList for each cloned entry, so actualList
	/// needs at least as many entries.
	/// </summary>
	private void RestoreMaterials (List<Material> clonedList, List<Material> actualList)
	{
		for (int i = 0; i < clonedList.Count; i++) {
			actualList [i] = clonedList [i];
		}
	}
}
