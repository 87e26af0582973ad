/*
 * Plays the robot stomp vibration every duration seconds of play time, pausing outside play.
 */
using UnityEngine;

public class RobotStompVibrations : MonoBehaviour
{
	public float duration;

    private float timer;


	// Update is called once per frame
	void Update ()
	{
		if (GameManager.CurrentState != GameManager.GameState.Playing) {
			return;
		}
		timer += Time.deltaTime;
		if(timer > duration){
			Debug.Log("ROBOT STOMP VIBRATIONS");
			VibrationManager.PlayRobotStomp();
			// Subtracting keeps the overshoot so the cadence doesn't drift. OnEnable's start value
			// of 0.1 makes the first stomp come 0.1 seconds early.
			timer -= duration;		
		}
	}
	void OnEnable ()
	{
		timer = 0.1f;
	}
}
