/*
 * Moves ready-made tree objects onto the world positions of the terrain's painted tree instances,
 * with a separate object array for each prototype index from 0 to 3. Start first fills each array
 * from the children of its root, then SetPosition places one array entry on each instance.
 * FixedUpdate2 holds a distance-based reuse pass. For each instance within maxDistance of the car,
 * it moves a tree of the matching type that is farther than maxDistance onto that spot, unless a
 * tree already sits there.
 */
using UnityEngine;

public class TreeCreator : MonoBehaviour
{       
    public GameObject obj1root;
    public GameObject obj2root;
    public GameObject obj3root;
    public GameObject obj4root;
    /// <summary>
    /// Filled in Start from the children of obj1root, in child order. Its Inspector-set length caps
    /// how many children are taken. The other three arrays follow the same pattern with their own
    /// roots.
    /// </summary>
    public GameObject[] obj1Array;
    public GameObject[] obj2Array;
    public GameObject[] obj3Array;
    public GameObject[] obj4Array;
    public Camera cam;
    public GameObject car;
    public Terrain ter;
    /// <summary>
    /// FixedUpdate2 multiplies this by 1.5 to get the local scale of each tree it moves.
    /// </summary>
    public float scale = 1;
    private bool test = false;
    private int obj1Last = 0;
    private int obj2Last = 0;
    private int obj3Last = 0;
    private int obj4Last = 0;
    public GameObject treePrefab1;
    public GameObject treePrefab2;
    public GameObject treePrefab3;
    public GameObject treePrefab4;
    public GameObject fakeTreePrefab1;
    /// <summary>
    /// Used in two directions: instances closer than this to the car get a tree, and trees farther
    /// than this may be taken.
    /// </summary>
    public float maxDistance = 100f;
    /// <summary>
    /// Per-prototype counters. SetPosition first uses them as instance counts, then resets them and
    /// uses them as the next unused index into each array.
    /// </summary>
    private int m1;
    private int m2;
    private int m3;
    private int m4;
    private int treeType;
    // Start is called before the first frame update
    void Start()
    {  
        startPosition(obj1Array, obj1root);
        startPosition(obj2Array, obj2root);
        startPosition(obj3Array, obj3root);
        startPosition(obj4Array, obj4root);
        SetPosition();
    }
    /// <summary>
    /// Copies root's direct children into objects in order. Children past the array length are
    /// skipped, and unfilled slots keep their Inspector value. The log shows the full child count,
    /// skipped ones included.
    /// </summary>
    private void startPosition(GameObject[] objects, GameObject root)
    {
        int i = 0;
        foreach (Transform child in root.transform)
        {
            if (i < objects.Length)
            {
                objects[i] = child.gameObject;
            }            
            i++;
        }
        Debug.Log("test " + i);
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Returns the first entry, in array order, whose distance from the car is greater than
    /// maxDistance, or null if every entry is within range. Every entry must be non-null, because
    /// its transform is read.
    /// </summary>
    GameObject findFreeObject(int index, GameObject[] objects)
    {
        int count = objects.Length;
        for (int i = 0; i < count; i++)
        {
            GameObject candidate = objects[i];
            float dist = Vector3.Distance(car.transform.position, candidate.transform.position); ;
            if (dist > maxDistance)
            {
                return candidate;
            }
        }        
        return null;
    }
    /// <summary>
    /// Returns false when any entry sits at targetPosition. Unity's Vector3 == treats points less
    /// than about 1e-5 apart as equal, so this matches a tree placed from the same instance but not
    /// one merely nearby.
    /// </summary>
    private bool checkFreePositon(Vector3 targetPosition, GameObject[] objects)
    {
        int count = objects.Length;
        for (int i = 0; i < count; i++)
        {
            GameObject candidate = objects[i];
            if (candidate.transform.position == targetPosition)
            {
                return false;
            }
        }       
        return true;
    }
    /// <summary>
    /// Makes two passes over treeInstances. The first only counts the instances of each prototype
    /// and logs the counts. The second moves the next unused entry of the matching array onto each
    /// instance. Each array must have at least as many entries as its prototype has instances, or
    /// the indexing throws IndexOutOfRangeException.
    /// </summary>
    private void SetPosition()
    {
        
        //get tree count
        foreach (TreeInstance treeInstance in ter.terrainData.treeInstances)
        {
            treeType = treeInstance.prototypeIndex;
            if (treeType == 0)
            {
                m1++;
            }
            else if (treeType == 1)
            {
                m2++;
            }
            else if (treeType == 2)
            {
                m3++;
            }
            else if (treeType == 3)
            {
                m4++;
            }
            else
            {
                // Prototype indices above 3 are only logged here, and the placing pass skips them.
                Debug.Log("tree error");
            }
        }
        Debug.Log("m1 " + m1 + " m2 " + m2 + " m3 " + m3 + " m4 " + m4);
        // Resetting turns the counts into next-slot indices for the placing pass.
        m1 = 0;
        m2 = 0;
        m3 = 0;
        m4 = 0;
        foreach (TreeInstance treeInstance in ter.terrainData.treeInstances)
        {
            treeType = treeInstance.prototypeIndex;
            if (treeType == 0)
            {                
                // Instance positions are normalized to 0..1 across the terrain, so each axis is
                // scaled by the terrain size and shifted by the terrain's world position. Example:
                // x = 0.25 on a terrain 1000 wide placed at x = -500 gives 0.25 * 1000 - 500 =
                // -250.
                Vector3 targetPosition = new Vector3(
                    treeInstance.position.x * ter.terrainData.size.x + ter.transform.position.x,
                    treeInstance.position.y * ter.terrainData.size.y + ter.transform.position.y,
                    treeInstance.position.z * ter.terrainData.size.z + ter.transform.position.z
                );
                // Entries are used up in order, one for each instance of prototype 0.
                GameObject targetTree = obj1Array[m1];
                targetTree.transform.position = targetPosition;
                m1++;
            }
            else if (treeType == 1)
            {  
                Vector3 targetPosition = new Vector3(
                   treeInstance.position.x * ter.terrainData.size.x + ter.transform.position.x,
                   treeInstance.position.y * ter.terrainData.size.y + ter.transform.position.y,
                   treeInstance.position.z * ter.terrainData.size.z + ter.transform.position.z
               );
                GameObject targetTree = obj2Array[m2];
                targetTree.transform.position = targetPosition;
                m2++;
            }
            else if (treeType == 2)
            {
                Vector3 targetPosition = new Vector3(
                   treeInstance.position.x * ter.terrainData.size.x + ter.transform.position.x,
                   treeInstance.position.y * ter.terrainData.size.y + ter.transform.position.y,
                   treeInstance.position.z * ter.terrainData.size.z + ter.transform.position.z
               );
                GameObject targetTree = obj3Array[m3];
                targetTree.transform.position = targetPosition;
                m3++;
            }
            else if (treeType == 3)
            {
                Vector3 targetPosition = new Vector3(
                   treeInstance.position.x * ter.terrainData.size.x + ter.transform.position.x,
                   treeInstance.position.y * ter.terrainData.size.y + ter.transform.position.y,
                   treeInstance.position.z * ter.terrainData.size.z + ter.transform.position.z
               );
                GameObject targetTree = obj4Array[m4];
                targetTree.transform.position = targetPosition;
                m4++;
            }           
        }
    }
    /// <summary>
    /// For each nearby instance, the pass scans the matching array once in checkFreePositon and
    /// again in findFreeObject, so the work grows with instance count times array length.
    /// </summary>
    void FixedUpdate2()
    {
        //tree render
        foreach (TreeInstance treeInstance in ter.terrainData.treeInstances)
        {            
            Vector3 targetPosition = new Vector3(
                    treeInstance.position.x * ter.terrainData.size.x + ter.transform.position.x,
                    treeInstance.position.y * ter.terrainData.size.y + ter.transform.position.y,
                    treeInstance.position.z * ter.terrainData.size.z + ter.transform.position.z
                );
            float dist = Vector3.Distance(car.transform.position, targetPosition); ;
            if (dist < maxDistance)
            {
                // The prototype index picks which array serves this instance; the four branches
                // differ only in that array.
                treeType = treeInstance.prototypeIndex;
                if (treeType == 0)
                {
                    // An instance that already has a tree of its type on the exact spot is
                    // skipped.
                    if (checkFreePositon(targetPosition, obj1Array))
                    {
                        GameObject targetTree = findFreeObject(0, obj1Array);
                        // When every tree of this type is within maxDistance, the instance is left
                        // without a tree on this pass.
                        if (targetTree)
                        {
                            targetTree.transform.position = targetPosition;
                            // With scale 1, the moved tree gets a local scale of 1.5 on each axis.
                            // Trees placed only by SetPosition keep the scale they had.
                            targetTree.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, scale * 1.5f);
                        }                        
                    }
                }
                else if (treeType == 1)
                {
                    if (checkFreePositon(targetPosition, obj2Array))
                    {
                        GameObject targetTree = findFreeObject(0, obj2Array);
                        if (targetTree)
                        {
                            targetTree.transform.position = targetPosition;
                            targetTree.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, scale * 1.5f);
                        }                        
                    }
                }
                else if (treeType == 2)
                {
                    if (checkFreePositon(targetPosition, obj3Array))
                    {
                        GameObject targetTree = findFreeObject(0, obj3Array);
                        if (targetTree)
                        {
                            targetTree.transform.position = targetPosition;
                            targetTree.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, scale * 1.5f);
                        }                        
                    }
                }
                else if (treeType == 3)
                {
                    if (checkFreePositon(targetPosition, obj4Array))
                    {
                        GameObject targetTree = findFreeObject(0, obj4Array);
                        if (targetTree)
                        {
                            targetTree.transform.position = targetPosition;
                            targetTree.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, scale * 1.5f);
                        }                        
                    }
                }              
            }
        }
    }
	private void CreateTrees(Terrain terrain)
	{		
	}
    void GetAllObjectsInScene()
    {

    }
}
