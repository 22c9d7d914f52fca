/*
 * Pools copies of one prefab, with the static current reference set in Awake. Start creates
 * poolSize inactive copies, and GetPooledObject returns the first inactive copy it finds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour {
	public static ObjectPooler current;
	public GameObject pooledObject;
	public int poolSize = 5;

	private List<GameObject> pooledObjects = new List<GameObject>();

	void Awake ()
	{
		current = this;
	}

	// Use this for initialization
	void Start () {
		while(pooledObjects.Count < poolSize)
		{
			GameObject obj = Instantiate(pooledObject);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject()
	{
		for(int i = 0; i < pooledObjects.Count; i++)
		{
			if(!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}

		// When all copies are active, a new one is created and kept in the pool; the caller
		// activates whichever object it receives.
		GameObject obj = Instantiate(pooledObject);
		pooledObjects.Add (obj);
		return obj;
	}
}
