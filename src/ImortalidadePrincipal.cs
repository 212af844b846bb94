/*
 * Keeps one scene-persistent holder of both players' win counts; later copies destroy themselves,
 * so the counts reset only once.
 */
using UnityEngine;

public class ImortalidadePrincipal : MonoBehaviour {
	private static ImortalidadePrincipal instance;
	
	public static int vitoriasPlayer1;
	public static int vitoriasPlayer2;
	
	void Awake(){
		if(instance != null){
			Destroy(this.gameObject);
		} else {
			 instance = this;
			 DontDestroyOnLoad(this.gameObject);
			vitoriasPlayer1 = 0;
			vitoriasPlayer2 = 0;			
		}
	}
}
