/*
 * Keeps the attached GameObject alive across scene loads.
 */
using UnityEngine;

public class Imortalidade : MonoBehaviour {
	
	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
}
