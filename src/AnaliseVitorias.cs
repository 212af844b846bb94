/*
 * Refreshes a GUIText each physics step with the win count of player one or player two, chosen by
 * player1.
 */
using UnityEngine;

public class AnaliseVitorias: MonoBehaviour {

	public bool player1;

	private GUIText text;

	void Start () {
		text = GetComponent<GUIText>();
	}
	
	void FixedUpdate () {
		if (player1) {
			text.text = "Wins: " + ImortalidadePrincipal.vitoriasPlayer1;
		}
		else {
			text.text = "Wins: " + ImortalidadePrincipal.vitoriasPlayer2;
		}
	}
}
