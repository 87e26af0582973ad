/*
 * Pools power-up objects. Start builds one ObjectsContainer each for the energy, credit and
 * multiplier prefabs, all parented to this object. GetPowerUp maps an UpgradeEnum to its pool.
 * ReturnPowerUp sends an object back to the pool matching its PowerupCollectable type. Power-ups
 * call ReturnPowerUp on their parent object once applied.
 */
using UnityEngine;

public class PowerUpsBank : MonoBehaviour {

    public GameObject EnergyPrefab;
    public GameObject CreditPrefab;
    public GameObject MultiplierPrefab;

    public GameObject Empty;

    private ObjectsContainer multiplierContainer;
    private ObjectsContainer creditContainer;
    private ObjectsContainer energyContainer;

    void Start()
    {
        // The containers exist only after Start, so GetPowerUp or ReturnPowerUp called earlier
        // would use null containers.
        createContainers();
    }

    private void createContainers()
    {
        energyContainer = new ObjectsContainer(EnergyPrefab, gameObject);
        creditContainer = new ObjectsContainer(CreditPrefab, gameObject);
        multiplierContainer = new ObjectsContainer(MultiplierPrefab, gameObject);
    }

    private void selectContainer(ObjectsContainer container)
    {

    }

    /// <summary>
    /// Battery, Coins and Multiplier draw from their pools. Magnet and any other type return null,
    /// so callers must handle null.
    /// </summary>
    public GameObject GetPowerUp(UpgradeEnum type)
    {
        switch (type)
        {
            case UpgradeEnum.Battery:
                return energyContainer.GetObject();
            case UpgradeEnum.Magnet:
                break;
            case UpgradeEnum.Coins:
                return creditContainer.GetObject();
                
			case UpgradeEnum.Multiplier:
                return multiplierContainer.GetObject();
			default:
                break;

        }
        return null;
    }

    public void ReturnPowerUp(GameObject obj)
    {
        // The object must carry a PowerupCollectable. Magnet and unlisted types are left as they
        // are and not pooled.
        switch (obj.GetComponent<PowerupCollectable>().PowerupType)
        {
            case UpgradeEnum.Battery:
                energyContainer.ReturnObject(obj);
                break;
            case UpgradeEnum.Magnet:
                break;
            case UpgradeEnum.Coins:
                creditContainer.ReturnObject(obj);
                break;
			case UpgradeEnum.Multiplier:
                multiplierContainer.ReturnObject(obj);
                break;
            default:
                break;
        }
    }

    public enum bonusNames
    {
        CreditMultiplier,
        Credit2,
        Credit4,
        Credit1,
        CoinChanceMultiplier,
        EnergyChanceMultiplier,
        Energy
    }
}
