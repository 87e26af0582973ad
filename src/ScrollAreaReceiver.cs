using UnityEngine;

public class ScrollAreaReceiver : MonoBehaviour {
	public bool xAxis;
	public bool yAxis;
	public bool reflectX;
	public bool reflectY;

	public Vector2 GetTransformedVelocity(Vector2 velocity){
		// If we do not use any axis we feed 0
		float vx = xAxis ?  velocity.x : 0;
		float vy = yAxis ? 	velocity.y : 0;
		
		vx = reflectX ? -vx : vx;
		vy = reflectY ? -vy : vy;

		return new Vector2(vx, vy);
	}
}
