/*
 * Opens a store page in the browser when clicked, tagging the link with gameManager.websiteName as
 * the referral source.
 */
using UnityEngine;
using UnityEngine.UI;
public class WebPlayerIconGR : MonoBehaviour {
	public GameManager gameManager;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void webIconOnClik() {
		string url = "https://play.google.com/store/apps/details?id=com.telrenex.geometryrace&referrer=utm_source%3D"+ gameManager.websiteName +"%26utm_medium%3Dwebplayer";
		Application.OpenURL(url);
	}
}
