/*
 * Mirrors the save manager's loading and conflict state each frame, and shows the holder while
 * either is set; loading wins when both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudButton : MonoBehaviour {

	public Image loadingImage;
	public Image conflictImage;
	public Button conflictButton;


	public GameObject holder;
	void OnEnable()
	{
	}

	void Update()
	{
		bool loading = Singleton<SaveLoadManager>.Instance.IsLoading();
		bool conflict = Singleton<SaveLoadManager>.Instance.IsConflict();
		if (loading && conflict)
			conflict = false;
		loadingImage.gameObject.SetActive(loading);
		conflictImage.gameObject.SetActive(conflict);
		conflictButton.enabled = conflict;
		holder.SetActive(loading || conflict);


		// Adds 90 degrees per second about z, one full turn every four seconds, even while the
		// icon is hidden.
		loadingImage.transform.localRotation = Quaternion.Euler(loadingImage.transform.localRotation.eulerAngles + new Vector3(0f, 0f, 1f) * 90 * Time.deltaTime);
		
	}
}
