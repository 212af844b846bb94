/*
 * Fires the Animator's "Atirou" trigger once, when the object starts.
 */
using UnityEngine;

public class ExplosaoFinal : MonoBehaviour {

	void Start () {
		GetComponent<Animator>().SetTrigger("Atirou");
	}

}
