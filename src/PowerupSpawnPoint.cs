using UnityEngine;

/// <summary>
/// Marks a points at which a powerup collectable can be spawned
/// at runtime.
/// </summary>
public class PowerupSpawnPoint : MonoBehaviour
{
    public bool spawnEnergy;

    void OnDrawGizmos()
    {
        if (spawnEnergy)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(transform.position, 5);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 5);
        }
    }

    void Awake()
    {
        transform.position = new Vector3(transform.position.x, 6, transform.position.z);
        transform.rotation = Quaternion.identity;
    }
}
