/*
 * Collects a piece's obstacles once in Awake, either the direct children or every transform tagged
 * Obstacle, and starts with them all off. Whenever the object is enabled, FixedUpdate turns them
 * on ObstaclesPerFixedUpdate at a time, in collection order, until all are on. DisableAllObstacle
 * switches them off and stops the run; ActiveAllObstacles turns everything on and can exempt the
 * object from later disabling.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour {

	[SerializeField] bool useObstacleTag;
	public int ObstaclesPerFixedUpdate = 1;

	bool disActiv  = true;
	int counter;
	int childCount;
	int lastEnd;
	bool enable;
	List<Transform> obstacles;
	List<Transform> containers;

	void Awake()
	{
		obstacles = new List<Transform> ();
		
		if (!useObstacleTag) {
			childCount = transform.childCount;
			for (int i = 0; i < childCount; i++) {
				obstacles.Add (transform.GetChild (i));
			}
		} else {
			getObstaclesAndContainers ();
			childCount = obstacles.Count;
		}

        
		// Obstacles start inactive and wait for the paced run.
		DisableAllObstacle ();

        
	}

	void getObstaclesAndContainers()
	{
		
		obstacles = new List<Transform>(GetComponentsInChildren<Transform> ());
		containers = new List<Transform> ();

		// Untagged direct children are kept as containers, so they can be switched back on and
		// their tagged obstacles can be activated one by one.
		for (int i = 0; i < obstacles.Count; i++)
		{
			if (obstacles[i].tag.ToString () != "Obstacle") 
			{
				if(obstacles[i].parent == gameObject.transform)
					containers.Add(obstacles[i]);
				obstacles.RemoveAt (i);
				i--;
			}
		}

	}

	

	void Start(){
	}

	void FixedUpdate ()
    {
		if (enable)
		    activateNextObstacle ();
	}

	void activateNextObstacle ()
	{
		if (counter < childCount) 
		{
			float end = ObstaclesPerFixedUpdate;
			// Clamps the last batch: 5 obstacles, counter 4 and 2 per step give end 1.
			if (counter + end >= childCount)
				end = childCount - counter;

			for (int i = 0; i < end; i++) 
			{

				obstacles [counter].gameObject.SetActiveRecursively (true);
                counter++;
			}

		}
	}

    void OnDisable()
    {
        
    }

	public void DisableAllObstacle (){

		if (disActiv)
		{
			this.gameObject.SetActiveRecursively (false);
			// The root and, in tag mode, the containers are turned back on after the recursive
			// off; enable is cleared last because turning the root on runs OnEnable.
			this.gameObject.SetActive (true);

            if (useObstacleTag)
            {
                foreach (Transform go in containers)
                {
                    go.gameObject.SetActive(true);
                }
            }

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
		disActiv = !dontDisActiv;

	}
}
