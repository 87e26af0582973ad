/*
 * Component whose only data is a public prefab reference; it has no per-frame behaviour.
 */
using UnityEngine;

public class NestedPrefab : MonoBehaviour {

    public GameObject originalPrefab;
    void Start()
    {
    }

    void Update()
    {

    }
}
