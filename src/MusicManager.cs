/*
 * Picks one music source object at random in Start and activates it, so each scene load can play a
 * different track.
 */
using UnityEngine;
using XInputDotNetPure;
using UnityStandardAssets.CrossPlatformInput;

public class MusicManager : MonoBehaviour {
	public GameObject[] MusicSources;
	public GameObject musicSource;
	// Use this for initialization
	void Start () {

		musicSource = MusicSources [Random.Range (0, MusicSources.Length)];
		musicSource.SetActive (true);
				
	}

}
