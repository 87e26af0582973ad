/*
 * Shows one carousel world's name and record, keeps its lock badge in step with its bought state,
 * and on a click starts the game for a world that is bought and unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldItemInteraction : MonoBehaviour
{
    public int worldID;
    /// <summary>
    /// This hides the inherited Object.name, so .name on this type reads this field.
    /// </summary>
    public string name;
    public int distanceToWin;
    public int priceCoins;
    public int priceDollars;

    public bool locked;

    public Text worldNameText;
    public Text worldRecordText;
    WorldItemInfo worldItemInfo;

    public GameObject lockImageObject;

    WorldMenu worldMenu;

    void Start()
    {
        worldNameText.text = "\t" + name;
        worldMenu = FindObjectOfType<WorldMenu>();
    }
    void OnEnable()
    {
        if (!locked)
        {
            worldItemInfo = GameManager.WorldsInfo.GetWorldItemInfo(worldID);

            worldRecordText.text = "RECORD: " + worldItemInfo.record;
        }
        else
            lockImageObject.SetActive(false);
    }

    void Update()
    {
        if (!locked)
        {
            // Uses the info loaded in the previous frame, or in OnEnable, before reloading it
            // below.
            lockImageObject.SetActive(!worldItemInfo.isBought);

            worldItemInfo = GameManager.WorldsInfo.GetWorldItemInfo(worldID);

            worldRecordText.text = "RECORD: " + worldItemInfo.record;
        }
    }

    public void Clicked()
    {
        if (!locked)
        {
            if (worldItemInfo.isBought)
                worldMenu.startButton.onClick.Invoke();
        }
    }
}
