/*
 * Sizes the attached GUITexture's pixel inset to the screen: a plain Screen.width by Screen.height
 * rectangle, or a rectangle from Utils based on the texture when retainProportion is set. It runs
 * once in Awake if calcularOnAwake is set, and every physics step while updatePosition is set.
 */
using UnityEngine;

public class GUITextureTelaInteira : MonoBehaviour {
	public bool calcularOnAwake;
	public bool zeroPosition;
	public bool updatePosition;
	public bool retainProportion = true;
	
	public GUITextureTelaInteira(bool zeroPosition1, bool updatePosition1, bool retainProportion1){
		zeroPosition = zeroPosition1;
		updatePosition = updatePosition1;
		retainProportion = retainProportion1;
	}
	
	void Awake(){
		if(calcularOnAwake){
			Inicializando();
		}
	}
	
	public void Inicializando(){
		if(zeroPosition){
			transform.position = Vector3.zero;
		}
		if(retainProportion){
			GetComponent<GUITexture>().pixelInset = Utils.RectTelaInteiraProporcionalSemCortar(GetComponent<GUITexture>().texture);
		} else {
			GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}
	}
	
	void FixedUpdate () {
		if(updatePosition){
			Inicializando();
			// Inicializando has already zeroed the position when zeroPosition is set, so this sets
			// it a second time.
			if(zeroPosition){
				transform.position = Vector3.zero;
			}
		}
	}
}
