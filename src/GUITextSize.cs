/*
 * On the first Update only, sets the GUIText font size from tamanhoLetraOriginal scaled by
 * Utils.ScaleHeight.
 */
using UnityEngine;

public class GUITextSize : MonoBehaviour {

	public float tamanhoLetraOriginal;

	bool jaIniciei;

	void Update () {
		if (!jaIniciei) {
			GetComponent<GUIText>().fontSize = (int) Utils.ScaleHeight(tamanhoLetraOriginal);
			jaIniciei = true;
		}
	}

}
