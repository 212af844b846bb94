/*
 * Each frame, stretches a beam from objSeguir toward mira: it moves to objSeguir, scales Y by the
 * distance, and turns so its local up axis points at mira.
 */
using UnityEngine;

public class LaserSegueNaveFixo : MonoBehaviour {
	
	public GameObject objSeguir, mira;
	
	Vector3 mWorldPos;
	Vector3 mainPos;
	float diffX, diffY, angle;
	
	void Update () {
		transform.position = objSeguir.transform.position;
		// Y scale is the distance times 6.25, so a distance of 2 units gives 12.5.
		transform.localScale = new Vector3(0.0625f, Vector2.Distance (transform.position, mira.transform.position) * 6.25f, 1);
		transform.Rotate (new Vector3 (0, 0, 1), Vector3.Angle (transform.position, mira.transform.position), Space.Self);
		
		mWorldPos = mira.transform.position;
		mainPos = transform.position;
		
		diffX = mWorldPos.x - mainPos.x;
		diffY = mWorldPos.y - mainPos.y;
		
		angle = Mathf.Atan2(diffY, diffX)*Mathf.Rad2Deg; 
		
		// Subtracting 90 turns the atan2 angle, measured from +x, into one measured from +y; with
		// mira straight above, 90 − 90 gives 0.
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - 90));
	}
	
}
