/*
 * Moves naveReal around the child points of path in order, at constant speed, using iTween. Each
 * move calls PercorrerCaminho again when it completes, so the ship keeps looping until jogoAcabou
 * is set.
 */
using UnityEngine;

public class PlayerRadarNave : MonoBehaviour {
	public float velocidade;
	public GameObject naveReal;
	public GameObject path;
	private Transform[] pathFinal;
	private int posAtual;
	
	private static PlayerRadarNave instance;

	public static PlayerRadarNave Instance
	{
		get{ return instance; }
	}
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start(){
		// GetComponentsInChildren includes path's own Transform at index 0, so the waypoints start
		// at index 1.
		pathFinal = path.GetComponentsInChildren<Transform>();
		naveReal.transform.position = pathFinal[1].position;
		posAtual = 1;
		PercorrerCaminho();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.jogoAcabou){
			iTween.Stop(naveReal.gameObject);
		}
	}
	
	void PercorrerCaminho(){
		if(GameManager.Instance.jogoAcabou){
			return;
		}
		iTween.MoveTo(naveReal.gameObject, iTween.Hash("position", pathFinal[posAtual].position, "speed", velocidade, "easetype", iTween.EaseType.linear,
		                                               "oncompletetarget", gameObject, "oncomplete", "PercorrerCaminho"));
		
		naveReal.transform.Rotate(new Vector3(0,0,1), Vector3.Angle(naveReal.transform.position, pathFinal[posAtual].position));
		Vector3 diff = pathFinal[posAtual].position - naveReal.transform.position;
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// Turns the ship so its local up axis faces the waypoint it is heading to.
		naveReal.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle - 90)); 
		
		// After the last waypoint the index wraps back to 1; with three children it cycles 1, 2,
		// 3, 1.
		posAtual++;
		if(posAtual > (pathFinal.Length - 1)){
			posAtual = 1;
		}
	}
}
