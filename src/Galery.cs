/*
 * Cycles one car model through three body textures using "prev" and "next" buttons. Each press
 * sets a lock and slides the car 15 units off its resting spot. The car then jumps 30 units to the
 * other side of that spot, takes its new texture and slides back. iTween completion callbacks,
 * named as strings, chain these steps, and the last one clears the lock. The resting spot is read
 * once in Start.
 */
using UnityEngine;
using System.Collections;

public class Galery : MonoBehaviour {

	public Texture guiTexture;
	public GameObject carObj;
	public GameObject carBodyObj;
	
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
	
	/// <summary>
	/// Renderer.material returns this renderer's own material instance, so texture swaps affect
	/// only this car body.
	/// </summary>
	Material carBodyMaterial;
	
	Vector3 carPosition;
	
	/// <summary>
	/// Must match the number of textures that ChangeTexture handles.
	/// </summary>
	int carCount = 3;
	public int carId;
	/// <summary>
	/// Stays set through the whole two-stage slide, and both handlers return early while it is set,
	/// so presses during a slide are dropped.
	/// </summary>
	bool carLock;
	
	public static Galery INSTANCE;
	
	// Use this for initialization
	void Start () {
		INSTANCE = this;
		
		carPosition = carObj.transform.position;
		carBodyMaterial = carBodyObj.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		Rect buttonRect = new Rect(0,0,100,100);
		if (GUI.Button(buttonRect, "prev")) {
			ShowPreview();
		}
		buttonRect = new Rect(Screen.width - 100, 0, 100, 100);
		if (GUI.Button(buttonRect, "next")) {
			ShowNext();
		}
	}
	
	void ShowNext() {
		if(carLock) {
			return;
		}
		
		Lock();
		
		carId ++;
		// Wraps forward: 0, 1, 2, then back to 0.
		if (carId == carCount) {
			carId = 0;
		}
		
		
		
		Hashtable iTweenHash = iTween.Hash();
		iTweenHash.Add("x", carPosition.x+15);
		iTweenHash.Add("y", carPosition.y);
		iTweenHash.Add("z", carPosition.z);
		iTweenHash.Add("time", 0.5f);
		// iTween invokes this by name on oncompletetarget, so renaming ShowNextStep2 breaks the
		// chain and leaves carLock set.
		iTweenHash.Add("oncomplete", "ShowNextStep2");
		iTweenHash.Add("oncompletetarget", gameObject);
		iTweenHash.Add("EaseType", "easeInQuad");
		iTween.MoveTo(carObj, iTweenHash);
	}
	
	void ShowNextStep2() {
		// The car left to the right, so it re-enters from the left.
		carObj.transform.position = new Vector3(carPosition.x- 30, carPosition.y, carPosition.z);
		ChangeTexture();
		
		Hashtable iTweenHash = iTween.Hash();
		iTweenHash.Add("x", carPosition.x);
		iTweenHash.Add("y", carPosition.y);
		iTweenHash.Add("z", carPosition.z);
		iTweenHash.Add("time", 0.5f);
		iTweenHash.Add("oncomplete", "ChangeComplete");
		iTweenHash.Add("oncompletetarget", gameObject);
		iTweenHash.Add("EaseType", "easeInQuad");
		iTween.MoveTo(carObj, iTweenHash);
	}
	
	void ShowPreview() {
		if(carLock) {
			return;
		}
		
		Lock();
		
		carId --;
		// Wraps backward, so 0 becomes carCount - 1, which is 2.
		if (carId == -1) {
			carId = carCount - 1;
		}
		
		Hashtable iTweenHash = iTween.Hash();
		iTweenHash.Add("x", carPosition.x-15);
		iTweenHash.Add("y", carPosition.y);
		iTweenHash.Add("z", carPosition.z);
		iTweenHash.Add("time", 0.5f);
		iTweenHash.Add("oncomplete", "ShowPreviewStep2");
		iTweenHash.Add("oncompletetarget", gameObject);
		iTweenHash.Add("EaseType", "easeInQuad");
		iTween.MoveTo(carObj, iTweenHash);
	}
	
	void ShowPreviewStep2() {
		carObj.transform.position = new Vector3(carPosition.x + 30, carPosition.y, carPosition.z);
		ChangeTexture();
		
		Hashtable iTweenHash = iTween.Hash();
		iTweenHash.Add("x", carPosition.x);
		iTweenHash.Add("y", carPosition.y);
		iTweenHash.Add("z", carPosition.z);
		iTweenHash.Add("time", 0.5f);
		iTweenHash.Add("oncomplete", "ChangeComplete");
		iTweenHash.Add("oncompletetarget", gameObject);
		iTweenHash.Add("EaseType", "easeInQuad");
		iTween.MoveTo(carObj, iTweenHash);
	}
	
	
	void ChangeComplete() {
		Unlock();
	}
	
	
	/// <summary>
	/// A carId outside 0 to 2 keeps the current texture.
	/// </summary>
	void ChangeTexture() {
		if (carId == 0) {
			carBodyMaterial.mainTexture = texture1;
		}
		else if (carId == 1) {
			carBodyMaterial.mainTexture = texture2;
		}
		else if (carId == 2) {
			carBodyMaterial.mainTexture = texture3;
		}
	}
	
	void Lock() {
		carLock = true;
	}
	
	void Unlock() {
		carLock = false;
	}
}
