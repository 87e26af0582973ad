/*
 * Switches on a piece's obstacles a few per physics step after the piece is enabled, either direct
 * children in order or only transforms tagged Obstacle. OnEnable rewinds the counter and starts
 * the run. DisableAllObstacle turns everything below the object off again and stops it, unless
 * ActiveAllObstacles has turned that off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleActivator : MonoBehaviour {
	[SerializeField] bool useObstacleTag;
	public int ObstaclesPerFixedUpdate = 1;

	bool disActiv  = true;
	int counter;
	int childCount;
	int lastEnd;
	bool enable;
	List<Transform> obstacles;

	void Start()
	{
        childCount = transform.childCount;

		if(useObstacleTag)
		{
		obstacles = new List<Transform> (GetComponentsInChildren<Transform> ());
		
			for (int  i = 0; i < obstacles.Count; i ++)
			{
				// Steps the index back after each removal so the next entry is not skipped.
				if(obstacles[i].tag.ToString()!= "Obstacle")
				{
					obstacles.RemoveAt(i);
					i--;
				}
			}

		}
	}

	void FixedUpdate()
	{ 
		if (enable)
		{
			if (!useObstacleTag)
				activateNextObstacle ();
			else
				activateNextObstacleWithTag();
		}
	}

	void activateNextObstacleWithTag ()
	{
		if(counter < obstacles.Count)
		{
			float end = ObstaclesPerFixedUpdate;
			// Clamps the last batch: 5 obstacles, counter 4 and 2 per step give end 1.
			if (counter + end >= obstacles.Count)
				end = obstacles.Count - counter;
			
			for (int i = 0; i < end; i ++)
			{
					obstacles [counter].gameObject.SetActiveRecursively (true);
                    counter ++;
			}
		}
	}
	void activateNextObstacle ()
	{
      
		if(counter < childCount)
		{
			float end = ObstaclesPerFixedUpdate;
			if (counter + end >= childCount)
				end = childCount - counter;
			
			for (int i = 0; i < end; i ++)
			{
					transform.GetChild (counter).gameObject.SetActiveRecursively (true);
                    counter ++;
			}
		}
	}

	public void DisableAllObstacle (){
		if (disActiv) {
			this.gameObject.SetActiveRecursively (false);
			// Turning only the root back on leaves the children off. It also runs OnEnable, so
			// enable is cleared after it to stop a new run.
			this.gameObject.SetActive (true);
		}
		enable = false;
	}

	void OnEnable()
	{
        counter = 0;
        enable = true;
	}



	public void ActiveAllObstacles(bool dontDisActiv = true)
	{
		this.gameObject.SetActiveRecursively (true);
		// Passing true, the default, makes later DisableAllObstacle calls leave obstacles on.
		disActiv = !dontDisActiv;

	}
}
