/*
 * Drives one rebel group on the radar: either an AI wanderer that picks a new random direction
 * every 6 or 7 seconds, or the player-steered group, which can pick up a bomb and end the match by
 * reaching player one's ship. Movement wraps across the play-area corners taken from GameManager.
 * The update stops while the match is over, paused, or this group is dying; Morrendo starts the
 * death animation and hides both sprites after tempoAnim seconds.
 */
using UnityEngine;
using System.Collections;

public class GruposDentroRadar : MonoBehaviour {

	[HideInInspector]
	public bool playerControled, jaMorri, iniciouNaveIA, iniciouNaveIAFinal, estaChamandoIA, hasBomb, estouMorrendo;
	[HideInInspector]
	public float currentHorizontalSpeed, currentVerticalSpeed;
	
	public AudioClip pegandoBomba;
	
	public GameObject filhoAnimacao;
	
	Transform posEsqSup, posEsqInf, posDirSup, posDirInf;
	float velIA, velDesaceleracao;
	int disHorizontal, disVertical;
	public float tempoAnim = 0.5f;

	void Awake () {
		playerControled = false;
		jaMorri = false;
		iniciouNaveIA = false;
		iniciouNaveIAFinal = false;
		estaChamandoIA = false;
		hasBomb = false;
	}
	
	void Start () {
		filhoAnimacao.SetActive (false);

		// The speeds are copied once, so later changes on PlayerRebelde have no effect on this
		// group.
		velIA = PlayerRebelde.Instance.velMovGrupo;
		velDesaceleracao = PlayerRebelde.Instance.velDesaceleracao;
		
		posEsqInf = GameManager.Instance.posEsqInf;
		posEsqSup = GameManager.Instance.posEsqSup;
		posDirInf = GameManager.Instance.posDirInf;
		posDirSup = GameManager.Instance.posDirSup;

		for (int i=0; i<GameManager.Instance.bombas.Length; i++) {
			// Index 1 is the bomb's first child, since GetComponentsInChildren lists the bomb's
			// own Transform at index 0; the carried-bomb sprite stays hidden until a pickup.
			GameManager.Instance.bombas [i].GetComponentsInChildren<Transform> () [1].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
	
	void FixedUpdate () {
		if (GameManager.Instance.jogoAcabou || GameManager.Instance.jogoPausado) {
			return;
		}
		
		if (estouMorrendo) {
			return;
		}

		// An AI group moves velIA per axis on each physics step in the current direction.
		if (!jaMorri && iniciouNaveIA && iniciouNaveIAFinal) {
			Movimentando (disHorizontal, disVertical, true);
		}

		// Pickups are checked only while the player steers, because MovimentandoByPlayer clears
		// iniciouNaveIA and AtivandoIAPlayer sets it.
		if (playerControled && !iniciouNaveIA) {
			for (int i=0; i<GameManager.Instance.bombas.Length; i++) {
				// A bomb counts as available while its own sprite is enabled, and it is picked up
				// within radTiro.
				if (GameManager.Instance.bombas[i].GetComponent<SpriteRenderer>().enabled && !hasBomb && Vector3.Distance (transform.position, GameManager.Instance.bombas[i].transform.position) < PlayerRebelde.Instance.radTiro) {
					hasBomb = true;
					SoundManager.Som (pegandoBomba);
					GameManager.Instance.MostrandoMensagem (GameManager.Instance.p2BombCollect [Random.Range(0, GameManager.Instance.p2BombCollect.Length)], false, false);
					// hasBomb is set at once so no second bomb is taken; after a 3 second fade,
					// MudarImagemBomba swaps the bomb to its child sprite.
					iTween.FadeTo (gameObject, iTween.Hash ("time", 3f, "oncompletetarget", gameObject, "oncomplete", "MudarImagemBomba", "oncompleteparams", i));
				}
			}
		}

		VerificandoHitPlayer1();
	}

	void MudarImagemBomba (int qual) {
		GameManager.Instance.bombas [qual].GetComponent<SpriteRenderer>().enabled = false;
		GameManager.Instance.bombas [qual].GetComponentsInChildren<Transform> () [1].GetComponent<SpriteRenderer> ().enabled = true;
	}

	/// <summary>
	/// Both flags are set together after a random 0.3 to 1 second delay.
	/// </summary>
	public void InicioNaveIA () {
		Invoke("AtivandoIA", Random.Range(0.3f, 1));
	}

	void AtivandoIA () {
		iniciouNaveIA = true;

		iniciouNaveIAFinal = true;
		StartCoroutine(EscolhendoDirecao());
	}

	/// <summary>
	/// Sets iniciouNaveIA at once, which blocks pickups, while movement waits for the random delay
	/// in AtivandoIAPlayerFinal.
	/// </summary>
	public void AtivandoIAPlayer () {
		iniciouNaveIA = true;
		Invoke("AtivandoIAPlayerFinal", Random.Range(0.3f, 1));
	}

	void AtivandoIAPlayerFinal () {
		iniciouNaveIAFinal = true;
		StartCoroutine(EscolhendoDirecao());
	}

	/// <summary>
	/// It stands still with a 30% chance, or 5% for the player's group. Otherwise each axis gets an
	/// integer from -1 to 1, so diagonals, and even a stop, can occur. The integer Random.Range(6,
	/// 8) gives 6 or 7 seconds before it restarts itself.
	/// </summary>
	IEnumerator EscolhendoDirecao () {
		if (jaMorri) {
			yield return null;
		}
		
		float chanceParar = 30;
		if (playerControled) {
			chanceParar = 5;
		}
		
		if (Random.Range (0.0f, 100) < chanceParar) {
			disHorizontal = 0;
			disVertical = 0;
		}
		else {
			disHorizontal = Random.Range (-1, 2);
			disVertical = Random.Range (-1, 2);
		}

		float tempoProximaAcao = Random.Range (6, 8);

		yield return new WaitForSeconds (tempoProximaAcao);
		
		StartCoroutine(EscolhendoDirecao());
	}
	
	/// <summary>
	/// Wrap-around: passing the right edge (x above posDirInf.x) jumps to posEsqInf.x and the
	/// reverse, and the y axis wraps the same way between posEsqSup and posEsqInf.
	/// </summary>
	public void Movimentando (float distHorizontal, float distVertical, bool usarVelIA) {
		Vector3 pos3 = transform.position;
		
		if (usarVelIA) {
			transform.position = (new Vector3 (pos3.x + distHorizontal * velIA, pos3.y + distVertical * velIA, pos3.z));
		}
		else {
			transform.position = new Vector3 (pos3.x + distHorizontal, pos3.y + distVertical, pos3.z);
		}

		pos3 = transform.position;

		float pos3X = pos3.x;
		float pos3Y = pos3.y;
		
		if (pos3.x > posDirInf.position.x) {
			pos3X = posEsqInf.position.x;
		}
		
		if (pos3.x < posEsqInf.position.x) {
			pos3X = posDirInf.position.x;
		}
		
		if (pos3.y > posEsqSup.position.y) {
			pos3Y = posEsqInf.position.y;
		}
		
		if (pos3.y < posEsqInf.position.y) {
			pos3Y = posEsqSup.position.y;
		}


		transform.position = new Vector3 (pos3X, pos3Y, pos3.z);
	}

	/// <summary>
	/// Stopping coroutines and cancelling invokes ends the AI wandering and any pending activation,
	/// so only player input moves the group until the AI is restarted; it wraps at the edges the
	/// same way as Movimentando.
	/// </summary>
	public void MovimentandoByPlayer (float distHorizontal, float distVertical) {
		StopAllCoroutines ();
		CancelInvoke ();
		iniciouNaveIA = false;

		Vector3 pos3 = transform.position;
		
		transform.position = new Vector3 (pos3.x + distHorizontal, pos3.y + distVertical, pos3.z);

		pos3 = transform.position;
		
		float pos3X = pos3.x;
		float pos3Y = pos3.y;
		
		if (pos3.x > posDirInf.position.x) {
			pos3X = posEsqInf.position.x;
		}
		
		if (pos3.x < posEsqInf.position.x) {
			pos3X = posDirInf.position.x;
		}
		
		if (pos3.y > posEsqSup.position.y) {
			pos3Y = posEsqInf.position.y;
		}
		
		if (pos3.y < posEsqInf.position.y) {
			pos3Y = posEsqSup.position.y;
		}
		
		
		transform.position = new Vector3 (pos3X, pos3Y, pos3.z);
	}

	/// <summary>
	/// estouMorrendo stops all further updates; the sprites are hidden tempoAnim seconds later so
	/// the "Morreu" animation can play.
	/// </summary>
	public void Morrendo () {
		estouMorrendo = true;
		jaMorri = true;
		filhoAnimacao.SetActive(true);
		if (filhoAnimacao.GetComponent<Animator>() != null) {
			filhoAnimacao.GetComponent<Animator>().SetTrigger("Morreu");
		}
		Invoke ("Destruindo", tempoAnim);
	}

	void Destruindo () {
		GetComponent<SpriteRenderer>().enabled = false;
		filhoAnimacao.GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>
	/// Player one loses when the carrying group comes within radTiro of naveReal; the jogoAcabou
	/// check keeps the end coroutine from being started again.
	/// </summary>
	void VerificandoHitPlayer1 () {
		if (playerControled && hasBomb && !GameManager.Instance.jogoAcabou && Vector3.Distance (transform.position, PlayerRadarNave.Instance.naveReal.transform.position) < PlayerRebelde.Instance.radTiro) {
			StartCoroutine(GameManager.Instance.TerminouJogo (false, transform.position));
		}
	}
}
