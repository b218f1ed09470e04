using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows time since the level loaded as minutes and two-digit seconds, recomputed every frame.
/// </summary>
public class UITimer : MonoBehaviour {
	public Text MinutesText;
	public Text SecondsText;

	int Seconds;
	int Minutes;
	

	// Update is called once per frame
	void Update () {
		Seconds = (int)(Time.timeSinceLevelLoad % 60);
		// Single-digit seconds get a leading zero, so 7 shows as "07".
		if (Seconds > 9) {
			SecondsText.text = Seconds.ToString ();
		} else {
			SecondsText.text = "0" + Seconds.ToString ();
		}

		Minutes = (int)(Time.timeSinceLevelLoad / 60);
		MinutesText.text = Minutes.ToString();
	}
}
