/*
 * Hides its object tempo plus 0.2 seconds after each enable; disabling cancels that pending hide.
 */
using UnityEngine;

public class AnimacoesMissHit : MonoBehaviour {

	public float tempo;

	void OnEnable () {
		Invoke("Desativar", tempo + 0.2f);
	}

	void OnDisable () {
		CancelInvoke("Desativar");
	}

	void Desativar () {
		gameObject.SetActive(false);
	}
}
