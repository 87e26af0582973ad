/*
 * Switches an obstacle's child colliders on when the player comes near, and deactivates the
 * obstacle once the player is well past it. Awake caches the colliders. FixedUpdate picks up the
 * player's transform on its first tick and checks distances on later ticks, and OnDisable turns
 * the colliders off again. OnDrawGizmos marks the Zoffset and Xoffset limits in the editor.
 */
using UnityEngine;

public class ObstacleUtilities : MonoBehaviour {

    [SerializeField]
    private float Zoffset;
    [SerializeField]
    private float Xoffset;    
    [SerializeField]
    private bool showGizmo;

    private Transform playerPosition;

    private Collider[] colliders;

    private bool collidersState;



    void Awake () {

        colliders = GetComponentsInChildren<Collider>();
 	}

    void OnDisable(){
        setCollidersState (false);
    }
	
	void FixedUpdate () {

        if(playerPosition == null){
            playerPosition = GameManager.Player.transform;
        }else{
            setColliderEnabledState ();
        }

        
	}

    void setCollidersState(bool state){
        collidersState = state;
        foreach(Collider collider in colliders){
            collider.enabled = state;
        }
    }
	

    void setColliderEnabledState(){
        float Zdistance = transform.position.z - playerPosition.position.z;
        // Nothing happens while the obstacle is more than Zoffset ahead of the player.
        if (Zdistance > Zoffset) {
			return;
		}

        if (!collidersState && Zdistance > 0) {
            // Colliders turn on once, when the obstacle is ahead and within Xoffset sideways; for
            // example, Zoffset 30 and Xoffset 5 with the obstacle at z 100, the player at z 80 and
            // 3 units of sideways gap.
            if(Mathf.Abs(transform.position.x - playerPosition.position.x) < Xoffset ){
                setCollidersState(true);
                return;
            }
        }

        if (Zdistance < -Zoffset) {
			// Past the player by more than Zoffset, for example the player at z 131 for an
			// obstacle at 100. Deactivating triggers OnDisable, which turns the colliders off.
			gameObject.SetActive (false);
		}

    }


    void OnDrawGizmos(){
        if(showGizmo){

            Gizmos.color = Color.blue;
            // Draws spheres of radius 5 at height 5: blue ones Zoffset before and after the
            // obstacle, red ones Xoffset to each side.
            Vector3 position = new Vector3(transform.position.x, 5, transform.position.z - Zoffset);
            Gizmos.DrawSphere(position, 5);
            position.z = transform.position.z + Zoffset;
            Gizmos.DrawSphere(position, 5);

            Gizmos.color = Color.red;

            position = new Vector3(transform.position.x - Xoffset, 5, transform.position.z);
            Gizmos.DrawSphere(position, 5);
            position.x = transform.position.x + Xoffset;
            Gizmos.DrawSphere(position, 5);



        }
    }
}
