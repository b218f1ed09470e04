using UnityEngine;

/// <summary>
/// Traffic hides MyTube and then destroys this component on every civilian spawn.
/// </summary>
public class CriminalStats : MonoBehaviour {
	public string CarModel;
	public string CarColor;
	public GameObject MyTube;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
