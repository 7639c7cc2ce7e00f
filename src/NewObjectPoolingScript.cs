/*
 * Keeps a reusable pool of copies of one prefab under the canvas. Awake publishes the instance in
 * the static current, and Start builds pooledAmount inactive copies. GetPooledObject returns the
 * first inactive copy without activating it, so callers must call SetActive(true) themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewObjectPoolingScript : MonoBehaviour
{

    public GameObject canvas;
    public static NewObjectPoolingScript current;
    public GameObject pooledObject;
    public int pooledAmount = 20;
    public bool willGrow;

    List<GameObject> pooledObjects;

    void Awake()
    {
        current = this;
    }
    // Use this for initialization
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = canvas.transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // With willGrow off and every copy active, the method returns null.
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = canvas.transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
