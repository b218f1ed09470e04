using UnityEngine;

public class MoveArrowToHook : MonoBehaviour {
	public Transform MoveHere;
	// Use this for initialization
	void Start () {
		// SetParent keeps the world position, so the arrow then moves with MoveHere.
		transform.SetParent(MoveHere);
	}
}
