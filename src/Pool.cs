/*
 * Keeps a fixed set of inactive copies of one prefab and hands them out by turning one on.
 * CreatePool must run before GetObject. An entry counts as free while it is inactive, so a caller
 * gives an object back by deactivating it.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
    private GameObject[] ObjectPool;
    private GameObject ObjectToPool;

    public void CreatePool(GameObject ObjectToPool, int numberOfObjects)
    {
        ObjectPool = new GameObject[numberOfObjects];
        this.ObjectToPool = ObjectToPool;

        for (int i = 0; i < ObjectPool.Length; i++)
        {
            ObjectPool[i] = Instantiate(ObjectToPool);
            ObjectPool[i].SetActive(false);
        }
    }

    public GameObject GetObject()
    {
        for (int i = 0; i < ObjectPool.Length; i++)
        {
            if (ObjectPool[i])
            {
                if (!ObjectPool[i].activeSelf)
                {
                    ObjectPool[i].SetActive(true);
                    return ObjectPool[i];
                }
            }
            else
            {
                // A destroyed entry gets a fresh inactive copy here but is not returned in this
                // pass, since the loop moves on; a later call can hand it out.
                ObjectPool[i] = Instantiate(ObjectToPool);
                ObjectPool[i].SetActive(false);
            }
        }
        return null; 
    }
}
