using UnityEngine;

public class SetHookPointer : MonoBehaviour {
	public GameObject HookPointer;
	RaycastHit hit;
	public LayerMask TerrainOnly;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Hits only TerrainOnly within 200 units below; on a miss the pointer keeps its last
		// position.
		if(Physics.Raycast(transform.position, -Vector3.up, out hit, 200, TerrainOnly))
		HookPointer.transform.position = hit.point;
	}
}
