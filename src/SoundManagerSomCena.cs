/*
 * Starts or crossfades to this scene's background music when the scene starts.
 */
using UnityEngine;

public class SoundManagerSomCena : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SoundManager.MusicaFundo();
	}
}
