/*
 * Rating prompt showing the current run distance, updated every frame, and the selected world's
 * record, read once in Start; both buttons close it through gameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMe : MonoBehaviour
{
    private Text distanceText;
    private Text recordText;
    public GameManager gameManager;

    private void Awake()
    {
        distanceText = transform.FindChild("DistanceMeters").GetComponent<Text>();
        recordText = transform.FindChild("RecordMeters").GetComponent<Text>();
    }

    private void Start()
    {
        recordText.text = GameManager.WorldsInfo.GetWorldItemInfo(GameManager.SelectedWorldID).record + "M";
    }

    private void Update()
    {
        // Rounds up, so a distance of 123.2 shows as "124M".
        distanceText.text = Mathf.CeilToInt(GameManager.LevelManager.TotalDistance) + "M";
    }

    public void RateMeButtonClicked()
    {
        FindObjectOfType<RateMeLikeMe>().OnRateMeButtonClicked();
        CloseButtonClicked();
    }

    public void CloseButtonClicked()
    {
        gameManager.CloseInRateMe();
    }
}
