/*
 * Each frame, moves this object to objSeguir's current position.
 */
using UnityEngine;

public class LaserSegueNave: MonoBehaviour {

	public GameObject objSeguir;
	
	void Update () {
		transform.position = objSeguir.transform.position;
	}

}
