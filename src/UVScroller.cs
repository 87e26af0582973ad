/*
 * Holds inspector-set scroll speeds for the X and Y directions, with x and y fields kept alongside
 * them.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour {

    [Tooltip("Speed to scroll in the Y direction")]
    public float ySpeed;
    [Tooltip("Speed to scroll in the X direction")]
    public float xSpeed = 1f;

    private float x;
    private float y;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
