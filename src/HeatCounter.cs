using UnityEngine;

public class HeatCounter : MonoBehaviour {
    /// <summary>
    /// Set by HeatMap to the summed vertex count of meshes in the cell.
    /// </summary>
    public int objectCount;
    public float verticles;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
