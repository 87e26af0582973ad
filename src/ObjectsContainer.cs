/*
 * Object pool for one prefab. It builds a "<name>_Container" under the given parent with
 * activeObjects and deactiveObjects children, pre-creates hidden copies, and hands copies out and
 * takes them back by reparenting. The child container an object sits under is the only record of
 * whether it is free.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectsContainer
{	
	public Transform activeObjectsContainer;
	public Transform deactiveObjectsContainer;
	public GameObject container;
    public GameObject prefab;
	public List<GameObject> objects;

    /// <summary>
    /// The field initializer runs before the constructor body, so the constructor always
    /// pre-creates 20 copies.
    /// </summary>
    public int defaultObjectsCopy = 20;

	public ObjectsContainer(GameObject original, GameObject parent)
	{
        prefab = original;
		container = new GameObject(prefab.name + "_Container");
		container.transform.parent = parent.transform;

		activeObjectsContainer = new GameObject("activeObjects").transform;
		deactiveObjectsContainer = new GameObject("deactiveObjects").transform;

		activeObjectsContainer.parent = container.transform;
		deactiveObjectsContainer.parent = container.transform;

		createTable();

        fill();
	}

    void createTable()
    {
        objects = new List<GameObject>();
    }

    void fill()
    {
        for ( int i = 0; i < defaultObjectsCopy; i++ )
        {
            objects.Add(Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject);
            objects[i].transform.parent = deactiveObjectsContainer;
            objects[i].SetActive(false);
        }
    }

	public GameObject GetObject()
	{
		GameObject objectToActivate = findFreeObject();
        objectToActivate.SetActive( true );
		return objectToActivate;
	}

    public T GetObjectAs<T>(GameObject prefab) where T : Component
    {
        return GetObject().GetComponent<T>();
    }

	public void ReturnObject(GameObject obj)
	{	
		obj.transform.parent = deactiveObjectsContainer;
        obj.transform.position = Vector3.zero;
		obj.SetActive(false);
	}

	GameObject findFreeObject()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			// An object that its user reparents elsewhere is not seen as free again until
			// ReturnObject moves it back.
			if(objects[i].transform.parent == deactiveObjectsContainer)
			{				
				objects[i].transform.parent = activeObjectsContainer;
				return objects[i];
			}
		}
		// When no copy is free, the pool grows; the new copy has no parent yet and becomes
		// reusable after its first ReturnObject.
		objects.Add(Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject);
		return objects[objects.Count-1];
	}
}
