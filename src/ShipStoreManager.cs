/*
 * Runs the ship store: it checks and spends GameManager credits on ships and upgrade levels, saves
 * ship info after each change and keeps the ship visuals and menu status in sync. Prices and level
 * limits come from the ship definitions gathered by the child builder, while ownership and current
 * levels come from GameManager.ShipsInfo. Every purchase deducts credits, updates the stored info,
 * saves and refreshes, in that order. Two string lists track which affordable items the player has
 * already been shown, so the new-item hint only counts things that became affordable since the
 * last exit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShipStoreManager : Singleton<ShipStoreManager> {

    public UpgradeInfoScreen upgradeInfoScreen;
    private ShipStoreBuildier shipStoreBuildier;
    private List<ShipDefinition> shipsDefinitionList;
    private ShipStoreVisual[] shipStoreVisualArray;
    private RoundedScroll roundedScroll;
    private ShipStoreMenu shipStoreMenu;
    /// <summary>
    /// Set at the end of Start. On the first enable, OnEnable runs before Start has gathered the
    /// visuals, so its refresh waits for this flag.
    /// </summary>
    private bool isInitialized;
    private ScrollAreaManager scrollAreaManager;

    [HideInInspector]
    public GameObject activeStartButton;

    public GameObject inactiveStartButton;

    /// <summary>
    /// Keys of affordable items already reported when the shop was exited. They are held in memory
    /// only and nothing in this class removes them.
    /// </summary>
    private List<string> ignoreWhileCheckAffordable;
    /// <summary>
    /// Keys found affordable by the latest IsAnythingNewAffordable call, waiting to be moved to the
    /// ignore list on exit.
    /// </summary>
    private List<string> conditionIfCheckAfforable;


    private void Awake() {
        base.Awake();
        shipStoreMenu = this.GetComponent<ShipStoreMenu>();
        shipStoreBuildier = this.gameObject.GetComponentInChildren<ShipStoreBuildier>();
        shipsDefinitionList = shipStoreBuildier.shipDefinitionList;
        roundedScroll = this.gameObject.GetComponentInChildren<RoundedScroll>();
        scrollAreaManager = this.gameObject.GetComponentInChildren<ScrollAreaManager>();

        ignoreWhileCheckAffordable = new List<string>();
        conditionIfCheckAfforable = new List<string>();
    }

    private void Start() {
        shipStoreVisualArray = this.gameObject.GetComponentsInChildren<ShipStoreVisual>();
        
        selfRefresh();

        isInitialized = true;

        GameManager.SaveShipsInfo();

        // Replaces any inspector-assigned info screen with the one registered in the menu system.
        upgradeInfoScreen = GameManager.MenuSystem.GetScreen("UpgradeInfoScreen") as UpgradeInfoScreen;
    }

    /// <summary>
    /// Recomputes pending affordable items every time the shop opens; the refresh and the
    /// achievement check run only after Start has finished.
    /// </summary>
    private void OnEnable() {
        IsAnythingNewAffordable();

        if (isInitialized) {
            selfRefresh();

            CheckMaxUpgradedAchievement();
        }
    }

    public int GetShipsQuantity() {
        return shipStoreBuildier.GetShipsAmount();
    }

    /// <summary>
    /// Linear search of the definitions; returns null when no definition has this type.
    /// </summary>
    public GameObject GetShipModel(ShipEnum type) {
        foreach (ShipDefinition item in shipsDefinitionList) {
            if (item.ShipEnum == type) {
                return item.ShipModel;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false without spending anything unless IsUpgradeable passes and the ship's
    /// definition actually has this upgrade.
    /// </summary>
    public bool TryBuyUpgrade(ShipEnum type, UpgradeEnum upgradeType) {
        ShipDefinition shipDef = shipsDefinitionList.Find(x => x.ShipEnum == type);
        Upgrade upgrade = shipDef.GetUpgrade(upgradeType);
        if (upgrade == null) {
            Debug.LogWarning("ShipType :" + type.ToString() + " doesnt have :" + upgradeType.ToString() + " upgrade!");
            return false;
        }

        if (!IsUpgradeable(type, upgradeType)) {
            return false;
        }

        ShipItemInfo shipInfo = GameManager.ShipsInfo.GetShipItemInfo(type);

        UpgradeInfo upgradeInfo = shipInfo.GetUpgradeInfo(upgradeType);
        int curLvl = upgradeInfo.GetCurrentLevel();
        int maxLvl = upgrade.MaxValue;


        if (curLvl < maxLvl) {
            // The next level costs GetPrice(curLvl + 1). Credits go first, then the level, the
            // save and the refresh, so a failed check changes nothing.
            int price = upgrade.GetPrice(curLvl + 1);
            if (isAffordable(price)) {
                buyFor(price);
                upgradeInfo.LevelUp();
                GameManager.SaveShipsInfo();
                selfRefresh();
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// SaltSHAKER is skipped, so that ship never triggers the achievement.
    /// </summary>
    private void CheckMaxUpgradedAchievement() {
        foreach (var item in shipsDefinitionList) {
            if (item.ShipEnum == ShipEnum.SaltSHAKER) {
                continue;
            }
            MaxUpgradedAchievement(GameManager.ShipsInfo.GetShipItemInfo(item.ShipEnum));
        }
    }

    private void MaxUpgradedAchievement(ShipItemInfo shipItemInfo) {
        // Starts true, so a ship with an empty upgradeInfoList counts as maxed; any one upgrade
        // below max makes it false.
        bool isMaxed = true;

        foreach (var item in shipItemInfo.upgradeInfoList) {
            isMaxed = isMaxed && HasMaxLevel(shipItemInfo.type, item.type);
        }

        if (isMaxed) {
            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(Achievements.achievement_upgrade_frenzy);
        }
    }

    public int GetPrice(ShipEnum shipType, UpgradeEnum upgradeType, int level) {
        ShipDefinition shipDef = shipsDefinitionList.Find(x => x.ShipEnum == shipType);
        Upgrade upgrade = shipDef.GetUpgrade(upgradeType);
        int price = upgrade.GetPrice(level);
        return price;
    }

    /// <summary>
    /// An already bought ship returns false and costs nothing; otherwise the full definition price
    /// must be covered.
    /// </summary>
    public bool TryBuyShip(ShipEnum type) {
        ShipDefinition definition = shipsDefinitionList.Find(x => x.ShipEnum == type);
        ShipItemInfo shipInfo = GameManager.ShipsInfo.GetShipItemInfo(type);

        if (!shipInfo.isBought) {
            int price = definition.Price;
            if (isAffordable(price)) {
                buyFor(price);
                shipInfo.isBought = true;
                GameManager.SaveShipsInfo();
                selfRefresh();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Leaves the store only when the ship is bought and is the one centered in the rounded scroll;
    /// exit bookkeeping runs before world selection opens.
    /// </summary>
    public void TryGoToWorldScreen(ShipEnum shipEnum) {
        ShipItemInfo shipInfo = GameManager.ShipsInfo.GetShipItemInfo(shipEnum);
        ShipStoreInteraction activeShipStoreIntreraction = roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>();
        if (shipInfo.isBought && activeShipStoreIntreraction.shipEnum == shipEnum) {
            OnShopExitConfirmed();
            GameManager.OnShowWorldSelectionPressedStatic();
        }
    }

    private void selfRefresh() {
        shipStoreMenu.RefreshItemStatus();
        refreshShipVisualObjects();
    }

    /// <summary>
    /// Refreshes the whole store and the start buttons every frame, not only after purchases.
    /// </summary>
    void Update() {
        selfRefresh();
        SetStartButton();
    }

    /// <summary>
    /// The active start button shows only when the centered ship is owned, the inactive one
    /// otherwise.
    /// </summary>
    private void SetStartButton() {
        var isCenteredShipBought = roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreVisual>().GetIsBought();
        activeStartButton.SetActive(isCenteredShipBought);
        inactiveStartButton.SetActive(!isCenteredShipBought);
    }

    private void refreshShipVisualObjects() {
        foreach (ShipStoreVisual visual in shipStoreVisualArray) {
            visual.Refresh();
        }
    }

    private void buyFor(int price) {
        GameManager.TotalCredits -= price;
    }

    /// <summary>
    /// A price equal to the current credits is affordable: 500 credits buy a 500 item and leave 0.
    /// </summary>
    private bool isAffordable(int price) {
        return price <= GameManager.TotalCredits;
    }

    public bool IsShipAffordable(ShipEnum type) {
        ShipDefinition shipDef = shipsDefinitionList.Find(x => x.ShipEnum == type);
        int price = shipDef.Price;
        return isAffordable(price);
    }

    /// <summary>
    /// Order matters: pending keys move to the ignore list before the recheck, so the hint
    /// afterwards reflects only items that become affordable later.
    /// </summary>
    public void OnShopExit() {
        GameManager.SaveShipsInfo();
        addObjectsToIgnoreList();
        IsAnythingNewAffordable();
    }

    /// <summary>
    /// Makes the centered ship active only if it is bought; otherwise the previous active ship
    /// stays selected.
    /// </summary>
    public void OnShopExitConfirmed() {
        RectTransform activeGameObject = roundedScroll.GetClosestCenterItem();
        ShipEnum activeGameObjectShipType = activeGameObject.GetComponent<ShipStoreVisual>().shipEnum;
        ShipItemInfo shipInfo = GameManager.ShipsInfo.GetShipItemInfo(activeGameObjectShipType);
        if (shipInfo.isBought) {
            GameManager.ShipsInfo.activeShip = activeGameObjectShipType;
        }
        OnShopExit();
    }

    public bool HasMaxLevel(ShipEnum shipType, UpgradeEnum upgradeType) {
        ShipDefinition shipDef = shipsDefinitionList.Find(x => x.ShipEnum == shipType);
        Upgrade upgrade = shipDef.GetUpgrade(upgradeType);
        int maxValue = upgrade.MaxValue;

        ShipItemInfo shipItemInfo = GameManager.ShipsInfo.GetShipItemInfo(shipType);
        UpgradeInfo upgradeInfo = shipItemInfo.GetUpgradeInfo(upgradeType);
        int curValue = upgradeInfo.GetCurrentLevel();

        return maxValue <= curValue;
    }

    /// <summary>
    /// Needs the ship bought, the level below max and the price of level value + 1 affordable.
    /// </summary>
    public bool IsUpgradeable(ShipEnum shipType, UpgradeEnum upgradeType) {
        ShipItemInfo shipItemInfo = GameManager.ShipsInfo.GetShipItemInfo(shipType);
        bool isBought = shipItemInfo.isBought;
        int curVal = shipItemInfo.GetUpgradeInfo(upgradeType).value;

        bool hasMaxLevel = HasMaxLevel(shipType, upgradeType);
        int nextLvlPrice = GetPrice(shipType, upgradeType, curVal + 1);
        return isBought && !hasMaxLevel && isAffordable(nextLvlPrice);
    }

    /// <summary>
    /// Checks only the active ship's upgrades plus every unbought ship. Upgrade keys join ship
    /// type, upgrade type and current level, so after a level up the same upgrade gets a new key
    /// and can be reported again. Ship keys are the type name alone, so a ship once ignored is not
    /// reported again.
    /// </summary>
    public bool IsAnythingNewAffordable() {
        conditionIfCheckAfforable.Clear();
        bool upg = false;
        bool sh = false;
            
        ShipItemInfo activeShipInfo = GameManager.ShipsInfo.GetActiveShipItemInfo();
        List<UpgradeInfo> activeShipUpgrades = activeShipInfo.upgradeInfoList;
        foreach (var item in activeShipUpgrades) {
            string nameUpg = activeShipInfo.type.ToString() + item.type.ToString() + item.value.ToString();
            if (ignoreWhileCheckAffordable.Contains(nameUpg)) {
                continue;
            }
            bool IsActiveUpgradeable = IsUpgradeable(activeShipInfo.type, item.type);
            upg |= IsActiveUpgradeable;
            if (IsActiveUpgradeable) {
                conditionIfCheckAfforable.Add(nameUpg);
            }
        }

        foreach (var item in shipsDefinitionList) {
            ShipItemInfo shInfo = GameManager.ShipsInfo.GetShipItemInfo(item.ShipEnum);
            if (!shInfo.isBought) {
                int shipPrice = item.Price;
                string nameSh = shInfo.type.ToString();
                if (ignoreWhileCheckAffordable.Contains(nameSh)) {
                    continue;
                }
                bool isShAffordable = isAffordable(shipPrice);
                sh |= isShAffordable;
                if (isShAffordable) {
                    conditionIfCheckAfforable.Add(nameSh);
                }

            }
        }

        return sh || upg;
    }

    /// <summary>
    /// Called on exit; moves every currently reported key into the ignore list and empties the
    /// pending list.
    /// </summary>
    private void addObjectsToIgnoreList() {
        foreach (var item in conditionIfCheckAfforable) {
            ignoreWhileCheckAffordable.Add(item);
        }
        conditionIfCheckAfforable.Clear();
    }

    /// <summary>
    /// Opens the info screen with a 0.2 second forward transition and disables the scroll area
    /// while it is up; OnUpgradeInfoScreenClick reverses both.
    /// </summary>
    public void OnUpgradeInfoButtonClick(UpgradeEnum type) {
        UpgradeDefinition ugpradeDefinition = shipStoreBuildier.GetUpgradeDefinition(type);
        upgradeInfoScreen.SetValues(ugpradeDefinition);
        upgradeInfoScreen.Show(0.2f, MenuScreen.TransitionDirection.Forward, null);
        scrollAreaManager.SetEnabled(false);
    }

    public void OnUpgradeInfoScreenClick() {
        upgradeInfoScreen.Hide(0.2f, MenuScreen.TransitionDirection.Back, null);
        scrollAreaManager.SetEnabled(true);
    }

    public void AddNewShips() {
        // Uses the builder found anywhere in the scene, not the child builder cached in Awake.
        ShipStoreBuildier shipStoreBuildier = FindObjectOfType<ShipStoreBuildier>();
        List<ShipDefinition> shipDefinitionList = shipStoreBuildier.shipDefinitionList;

        foreach (var shipDef in shipDefinitionList) {
            ShipItemInfo shipItemInfo= GameManager.ShipsInfo.GetShipItemInfo(shipDef.ShipEnum);
        }

    }
}
