using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each time the panel is enabled, it reads saved medals for the selected bridge and shows them and
/// unlocks missions.
/// </summary>
public class UI_LevelPanel : MonoBehaviour {
	public Button[] MyMissions;
	public GameObject[] MyMedals;
	int BridgeIndex;
	int LastOpenLevel;
	int Medal;
	void OnEnable() {
		LastOpenLevel = -1;
		BridgeIndex = PlayerPrefs.GetInt ("BridgeIndex");
		for (int i = 0; i < MyMissions.Length; i++) {
			Medal = PlayerPrefs.GetInt ("Medal_Bridgeid=" + BridgeIndex + "Missionid=" + i, 0);
			if (Medal > 0) {
				LastOpenLevel = i;
				MyMedals[i].SetActive(true);
				// Medal values start at 1, so medal 1 uses sprite 0.
				MyMedals[i].GetComponent<Image>().sprite = MenuManager.Instance.medalSprites[Medal - 1];
				MyMissions [i].interactable = true;
			} else {
				MyMedals[i].SetActive(false);
				// A mission without a medal is unlocked only when the mission just before it has
				// one; mission 0 is always unlocked.
				if (LastOpenLevel == i - 1) {
					MyMissions [i].interactable = true;
				} else {
					MyMissions [i].interactable = false;
				}
			}

		}
	}
}
