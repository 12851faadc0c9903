/*
 * Keeps a queue of copies of one prefab under a new grouping object, hands them out positioned and
 * activated, and takes them back deactivated. Each getter dequeues until it finds a live, inactive
 * entry, and entries that are destroyed or still active are dropped from the queue on the way.
 * When none is found it instantiates a new copy, enqueues it and returns it. The overloads with
 * life and speed set DestroyController.m_life and MoveController.speed for bolt and asteroid tags
 * before activation. CullPool trims the queue toward limitPoolNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ObjectPoolController {
    Queue<GameObject> objectPool;
    GameObject prefab;
    Transform prefabParent;
    int limitPoolNum;

    public ObjectPoolController(GameObject obj, int initial, int limitNum)
    {
        prefab = obj;
        limitPoolNum = limitNum;
        // initial is only the starting capacity; the queue grows past it as copies are added.
        objectPool = new Queue<GameObject>(initial);
        // This new empty object, named after the prefab, is the parent that groups the pool's
        // copies in the scene.
        prefabParent = new GameObject(obj.name).transform;

        for (int i = 0; i < initial; i++)
        {
            GameObject prefabClone = (GameObject)GameObject.Instantiate(prefab);
            prefabClone.transform.parent = prefabParent;
            // Unity names a copy after the prefab with "(Clone)", and this appends "Clone0" and
            // the index, so index 12 ends in "Clone012".
            prefabClone.name += "Clone0" + i.ToString();
            // Copies start inactive, which is the state the getters test to treat an entry as
            // free.
            prefabClone.SetActive(false);
            objectPool.Enqueue(prefabClone);
        }
    }

    public GameObject GetObjFromPool(Vector3 pos,Quaternion rot)
    {
        GameObject pooledObj = null;


        // Ends on the first free entry or when the queue is empty; entries that fail the test are
        // not put back.
        while (objectPool.Count > 0)
        {
            pooledObj = objectPool.Dequeue();
            

            if (pooledObj != null && !pooledObj.activeInHierarchy)
            {
                pooledObj.transform.position = pos;
                pooledObj.transform.rotation = rot;
                pooledObj.SetActive(true);

                return pooledObj;
            }


        }

        // Instantiate 实例化一个对象
        pooledObj = (GameObject)GameObject.Instantiate(prefab);
        // The fresh copy stays active as Instantiate returns it and is enqueued at once, so a
        // getter that dequeues it while it is still in use drops it.
        pooledObj.transform.parent = prefabParent;
        pooledObj.transform.position = pos;
        pooledObj.transform.rotation = rot;
        objectPool.Enqueue(pooledObj);
        return pooledObj;
    }

    public GameObject GetObjFromPool(Vector3 pos, Quaternion rot, int life) // 取对象同时传入预制件的生命周期
    {
        GameObject pooledObj = null;


        while (objectPool.Count > 0)
        {
            pooledObj = objectPool.Dequeue();

            if (pooledObj != null && !pooledObj.activeInHierarchy)
            {
                pooledObj.transform.position = pos;
                pooledObj.transform.rotation = rot;

                // Life is applied only for these three tags; for any other tag the life argument
                // is ignored.
                if(pooledObj.tag=="EnemyBolt"|| pooledObj.tag == "EnemyBolt1"|| pooledObj.tag == "Asteroid")
                {
                    pooledObj.GetComponent<DestroyController>().m_life = life;
                }
                pooledObj.SetActive(true);

                return pooledObj;
            }


        }

        // Instantiate 实例化一个对象
        pooledObj = (GameObject)GameObject.Instantiate(prefab);
        pooledObj.transform.parent = prefabParent;
        pooledObj.transform.position = pos;
        pooledObj.transform.rotation = rot;
        if (pooledObj.tag == "EnemyBolt" || pooledObj.tag == "EnemyBolt1" || pooledObj.tag == "Asteroid")
        {
            pooledObj.GetComponent<DestroyController>().m_life = life;
        }
        objectPool.Enqueue(pooledObj);
        return pooledObj;
    }

    

    public GameObject GetObjFromPool(Vector3 pos, Quaternion rot, int life,float speed) // 取对象同时传入预制件的生命周期
    {
        GameObject pooledObj = null;


        while (objectPool.Count > 0)
        {
            pooledObj = objectPool.Dequeue();

            if (pooledObj != null && !pooledObj.activeInHierarchy)
            {
                pooledObj.transform.position = pos;
                pooledObj.transform.rotation = rot;

                if (pooledObj.tag == "EnemyBolt" || pooledObj.tag == "EnemyBolt1"||pooledObj.tag=="Asteroid")
                {
                    pooledObj.GetComponent<DestroyController>().m_life = life;
                    // Speed is written before SetActive because MoveController reads it in
                    // OnEnable to set the velocity.
                    pooledObj.GetComponent<MoveController>().speed = speed;
                }
                pooledObj.SetActive(true);

                return pooledObj;
            }


        }

        // Instantiate 实例化一个对象
        pooledObj = (GameObject)GameObject.Instantiate(prefab);
        pooledObj.transform.parent = prefabParent;
        pooledObj.transform.position = pos;
        pooledObj.transform.rotation = rot;
        if (pooledObj.tag == "EnemyBolt" || pooledObj.tag == "EnemyBolt1" || pooledObj.tag == "Asteroid")
        {
            pooledObj.GetComponent<DestroyController>().m_life = life;
            pooledObj.GetComponent<MoveController>().speed = speed;
        }
        objectPool.Enqueue(pooledObj);
        return pooledObj;
    }

    public void Recycle(GameObject obj)
    {
        // Reparenting puts an object that was moved elsewhere back under the pool's grouping
        // object.
        obj.transform.parent = prefabParent;

        // Deactivating is what marks the object free for the getters' activeInHierarchy test.
        obj.SetActive(false);
        objectPool.Enqueue(obj);

    }

    public void Recycle(GameObject obj,int index)
    {
        obj.transform.parent = prefabParent;

        obj.SetActive(false);
        objectPool.Enqueue(obj);
    }


    public void CullPool()
    {
        // Dequeues until at most limitPoolNum entries remain, destroying only inactive ones; 12
        // entries with a limit of 8 removes 4.
        while(objectPool.Count>limitPoolNum)
        {
            GameObject pooledObj = objectPool.Dequeue();

            if (pooledObj != null && !pooledObj.activeInHierarchy)
            {
                GameObject.Destroy(pooledObj);
            }
        }
    }


}
