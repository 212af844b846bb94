/*
 * Runs one match: it places four bombs and hands their positions to PlayerRebelde, judges each
 * shot from player one, shows timed speech lines, and plays the end sequence. A static Instance
 * set in Awake lets other scripts reach it, and the jogoPausado and jogoAcabou flags, which those
 * scripts also read, halt idle messages and movement. Player1Atirou and TerminouJogo are
 * coroutines, so callers must run them through StartCoroutine. Showing a message always clears the
 * previous text first and re-arms the idle countdown.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	#region VARIABLES

	public string cenaInicial;
	
	/// <summary>
	/// PosicionandoBombas writes indices 0 to 3 and GruposDentroRadar expects each bomb to have a
	/// child sprite, so four bombs with a child each are needed.
	/// </summary>
	public GameObject[] bombas = new GameObject[4];
	public GameObject telaFinalRadar, telaFinalRebelde, telaP1Win, telaP2Win;
	public GameObject explosaoFinal;

	public GameObject p1Noise, p2Noise;
	public GameObject textNome, textMsg;
	/// <summary>
	/// Each pool is indexed with Random.Range(0, Length), so an empty pool would throw when that
	/// kind of message is requested.
	/// </summary>
	public InformacoesMensagens[] infoIdle, capShoot, p2LostGroup, p2BombCollect, ganhou;

	public GameObject perRadar;
	/// <summary>
	/// Indexed by gruposMortos everywhere, so it needs an entry for every value gruposMortos can
	/// reach.
	/// </summary>
	public GameObject[] perRebelde;

	/// <summary>
	/// Play-area corners: bomb quadrants and the wrap-around in GruposDentroRadar both read the x
	/// of the Inf markers and the y of the Esq markers.
	/// </summary>
	public Transform posEsqSup, posEsqInf, posDirSup, posDirInf;
	
	public AnimacoesMissHit[] animHitMiss;
	
	[HideInInspector]
	public bool jogoPausado, jogoAcabou, mensagemAMostra;
	[HideInInspector]
	public int gruposMortos;

	public AudioClip hitCerteiro, hitJogadoFora, radarGanhou, rebeldeGanhou, p1Explodiu;
	public AudioClip[] animhitMissSound, p1Fala, p2Fala;
	
	/// <summary>
	/// Seconds left before the next idle message; it only counts down while no message is on
	/// screen.
	/// </summary>
	float tempoPassado;
	bool podeReiniciarPartida;
	
	static GameManager instance;
	#endregion

	#region COMPUTEDPROPERTIES

	public static GameManager Instance {
		get { return instance; }
	}
	#endregion
	
	#region FUNCTIONS

	/// <summary>
	/// Setting the instance in Awake makes Instance usable from other scripts' Start, which
	/// GruposDentroRadar relies on.
	/// </summary>
	void Awake () {
		instance = this;
	}
	
	void Start () {
		Screen.showCursor = false;
		jogoAcabou = false;
		gruposMortos = 0;
		podeReiniciarPartida = false;
		jogoPausado = false;
		
		mensagemAMostra = false;
		DesligandoMensagem ();

		for (int i=0; i<animHitMiss.Length; i++) {
			animHitMiss[i].gameObject.SetActive(false);
		}

		// The first idle message comes 3 to 6 seconds into the match.
		tempoPassado = Random.Range (3f, 6f);

		PosicionandoBombas ();
	}
	
	void FixedUpdate () {
		if (jogoAcabou || jogoPausado) {
			return;
		}

		ChamandoMensagemIdle ();
	}

	/// <summary>
	/// During play, Escape or joystick button 7 returns to cenaInicial; after the match, any key
	/// does so, but only once TerminouJogo has set podeReiniciarPartida.
	/// </summary>
	void Update () {
		if (LoadingScreen.cenaPronta && !jogoAcabou) {
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)) {
				LoadingScreen.CarregarCenaDiferente(cenaInicial);
			}
		}
		if (jogoAcabou && podeReiniciarPartida && LoadingScreen.cenaPronta) {
			if (Input.GetButtonDown ("Fire1") || Input.anyKeyDown) {
				LoadingScreen.CarregarCenaDiferente (cenaInicial);
			}
		}
	}

	/// <summary>
	/// One bomb per quadrant: x is split at world 0 and y at the midpoint of the top and bottom
	/// markers. With bottom y -4 and top 4 the split is 0, so bomb 0 lands left of 0 with y between
	/// 0 and 4, and bomb 3 lands right of 0 with y between -4 and 0.
	/// </summary>
	void PosicionandoBombas () {
		Vector3[] bombasPos = new Vector3[] {new Vector3(Random.Range(posEsqInf.position.x, 0), Random.Range((posEsqSup.position.y + posEsqInf.position.y) / 2, posEsqSup.position.y), 0),
									new Vector3(Random.Range(posEsqInf.position.x, 0), Random.Range(posEsqInf.position.y, (posEsqSup.position.y + posEsqInf.position.y) / 2), 0),
									new Vector3(Random.Range(0, posDirInf.position.x), Random.Range((posEsqSup.position.y + posEsqInf.position.y) / 2, posEsqSup.position.y), 0),
									new Vector3(Random.Range(0, posDirInf.position.x), Random.Range(posEsqInf.position.y, (posEsqSup.position.y + posEsqInf.position.y) / 2), 0)};

		bombas[0].transform.position = bombasPos[0];
		bombas[1].transform.position = bombasPos[1];
		bombas[2].transform.position = bombasPos[2];
		bombas[3].transform.position = bombasPos[3];

		// The rebel groups are placed on the same four points, so each group starts on a bomb.
		PlayerRebelde.Instance.PosicionandoGrupos (bombasPos);
	}

	/// <summary>
	/// Three outcomes: the shot hits a group, hits a decoy, or misses everything. Only the decoy
	/// case waits and pauses the match for a random miss animation.
	/// </summary>
	public IEnumerator Player1Atirou (Vector3 onde) {
		if (PlayerRebelde.Instance.VerificandoTiroRecebido (onde)) {
			SoundManager.Som(hitCerteiro);
			MostrandoMensagem(p2LostGroup[Random.Range (0, p2LostGroup.Length)], false, false);
			perRadar.GetComponent<Animator>().SetTrigger ("AcertouTiro");
			Invoke("ResetTriggersRadar", 2);
		}
		else if (PlayerRebelde.Instance.VerificandoTiroRecebidoNPC (onde)) {
			SoundManager.Som(hitCerteiro);
			perRebelde[Instance.gruposMortos].GetComponent<Animator>().SetTrigger ("EscapouTiro");
			Invoke("ResetTriggersRebelde", 0.5f);

			perRadar.GetComponent<Animator>().SetTrigger ("ErrouTiro");
			Invoke("ResetTriggersRadar", 2);
			
			// The 0.3 second wait lets the shot reactions start before the pause overlay appears.
			yield return new WaitForSeconds(0.3f);

			if (animHitMiss.Length != 0) {
				DesligandoMensagem();

				// jogoPausado halts FixedUpdate here and in GruposDentroRadar until
				// DesligandoAnimacaoMissHit clears it tempo seconds later.
				jogoPausado = true;
				
				int qual = Random.Range(0, animHitMiss.Length);
				animHitMiss[qual].gameObject.SetActive(true);
				if (animHitMiss[qual].GetComponent<Animator>() != null) {
					animHitMiss[qual].GetComponent<Animator>().SetTrigger("Iniciar");
				}
				// animhitMissSound is indexed with the same qual, so it needs at least as many
				// entries as animHitMiss.
				if (animhitMissSound[qual] != null) {
					SoundManager.Som(animhitMissSound[qual]);
				}

				StartCoroutine(DesligandoAnimacaoMissHit (animHitMiss[qual].tempo, qual));
			}
		}
		else {
			SoundManager.Som(hitJogadoFora);
			perRadar.GetComponent<Animator>().SetTrigger ("ErrouTiro");
			Invoke("ResetTriggersRadar", 2);

			perRebelde[Instance.gruposMortos].GetComponent<Animator>().SetTrigger ("EscapouTiro");
			Invoke("ResetTriggersRebelde", 0.5f);
		}
		yield return null;
	}

	IEnumerator DesligandoAnimacaoMissHit (float tempo, int qual) {
		yield return new WaitForSeconds(tempo);

		jogoPausado = false;

		animHitMiss[qual].gameObject.SetActive(false);

		yield return null;
	}

	/// <summary>
	/// Clears the rebel's "EscapouTiro" trigger as well as the radar's triggers, so a two second
	/// call also covers the rebel side.
	/// </summary>
	void ResetTriggersRadar () {
		Instance.perRebelde[Instance.gruposMortos].GetComponent<Animator>().ResetTrigger ("EscapouTiro");
		PlayerRadar.Instance.ResetTriggersAnimacao ();
	}

	void ResetTriggersRebelde () {
		Instance.perRebelde[Instance.gruposMortos].GetComponent<Animator>().ResetTrigger ("EscapouTiro");
	}

	/// <summary>
	/// Sequence: count the win, show the loser's noise, wait for the explosion clip (rebel win) or
	/// 2 seconds, show the win screen for 2 seconds, then the final screen and message, and 2
	/// seconds later allow a restart.
	/// </summary>
	public IEnumerator TerminouJogo (bool playerRadarGanhou, Vector3 posNave) {
		if (jogoAcabou) {
			yield return null;
		}

		jogoAcabou = true;

		// The win counters are static fields in ImortalidadePrincipal, which AnaliseVitorias
		// displays.
		if (playerRadarGanhou) {
			ImortalidadePrincipal.vitoriasPlayer1++;
		}
		else {
			ImortalidadePrincipal.vitoriasPlayer2++;
		}
		
		if (playerRadarGanhou) {
			p2Noise.SetActive (true);
			perRadar.GetComponent<Animator>().SetTrigger("AcertouTiro");
		}
		else {
			p1Noise.SetActive (true);
			perRebelde[Instance.gruposMortos].GetComponent<Animator>().SetTrigger ("EscapouTiro");

		}

		if (!playerRadarGanhou) {
			explosaoFinal.SetActive(true);
			SoundManager.Som (p1Explodiu);
			yield return new WaitForSeconds(p1Explodiu.length);
		}
		else {
			yield return new WaitForSeconds(2);
		}

		if (playerRadarGanhou) {
			telaP1Win.SetActive(true);
		}
		else {
			telaP2Win.SetActive(true);
		}

		yield return new WaitForSeconds(2);
		telaP1Win.SetActive (false);
		telaP2Win.SetActive (false);

		// Winning lines are filtered by side, so ganhou needs at least one entry for each side or
		// the random index throws.
		System.Collections.Generic.List<InformacoesMensagens> msgsPossiveis = new System.Collections.Generic.List<InformacoesMensagens> ();
		if (playerRadarGanhou) {
			if (telaFinalRadar != null) {
				telaFinalRadar.SetActive(true);
			}
			
			for (int i=0; i<ganhou.Length; i++) {
				if (ganhou[i].playerRadar) {
					msgsPossiveis.Add(ganhou[i]);
				}
			}
			MostrandoMensagem (msgsPossiveis[Random.Range(0, msgsPossiveis.Count)], true, true);
			
			if (Instance.perRadar != null) {
				perRadar.GetComponent<Animator>().SetTrigger ("Vitoria");
			}
			
			SoundManager.Som (radarGanhou);	
		}
		else {
			if (telaFinalRebelde != null) {
				telaFinalRebelde.SetActive(true);
			}
			
			for (int i=0; i<ganhou.Length; i++) {
				if (!ganhou[i].playerRadar) {
					msgsPossiveis.Add(ganhou[i]);
				}
			}
			MostrandoMensagem (msgsPossiveis[Random.Range(0, msgsPossiveis.Count)], true, true);

			perRadar.GetComponent<Animator>().SetTrigger ("Morrendo");
			
			SoundManager.Som (rebeldeGanhou);
			perRebelde[Instance.gruposMortos].GetComponent<Animator>().SetTrigger ("Vitoria");
		}

		yield return new WaitForSeconds(2);

		podeReiniciarPartida = true;

		yield return null;
	}

	/// <summary>
	/// Time.deltaTime read inside FixedUpdate gives the fixed step, so tempoPassado still falls in
	/// seconds.
	/// </summary>
	void ChamandoMensagemIdle () {
		if (jogoAcabou) {
			return;
		}

		if (!mensagemAMostra) {
			tempoPassado -= Time.deltaTime;
		}
		if (!mensagemAMostra && tempoPassado < 0) {
			MostrandoMensagem (infoIdle [Random.Range (0, infoIdle.Length)], false, true);
		}
	}
	
	/// <summary>
	/// A final message moves the text to another viewport position, shows no speaker name and is
	/// never cleared automatically; any other message clears itself after 4.5 seconds. The radar
	/// side only animates when rodarAnimacao is true, while the rebel side always animates.
	/// </summary>
	public void MostrandoMensagem (InformacoesMensagens qualMsg, bool finalMessage, bool rodarAnimacao) {
		DesligandoMensagem ();
		
		mensagemAMostra = true;
		// The countdown only runs once the message is cleared, so the next idle line comes 5 to 8
		// seconds after the 4.5 second display ends.
		tempoPassado = Random.Range (5f, 8f);

		string tempNome = string.Empty;

		if (finalMessage) {
			textMsg.transform.position = new Vector3(0.05f, 0.173f, 0);
		}
		else {
			textMsg.transform.position = new Vector3(0.24f, 0.13f, 0);
		}

		if (qualMsg.playerRadar) {
			if (!finalMessage) {
				tempNome = "P. Wan";
			}
			
			// Radar lines use a blue of about (0.43, 0.53, 1.0); rebel lines below use a gold of
			// about (0.92, 0.73, 0.04).
			textNome.GetComponent<GUIText>().color = new Color (110.0f/255, 135.0f/255, 1.0f);
			textMsg.GetComponent<GUIText>().color = new Color (110.0f/255, 135.0f/255, 1.0f);

			if (rodarAnimacao) {
				perRadar.GetComponent<Animator>().SetTrigger("Falando");
			}
			// The "Falando" trigger is reset 0.1 seconds later so it does not stay armed for a
			// later transition.
			Invoke ("DesligandoTriggerMensagem", 0.1f);
		}
		else {
			if (!finalMessage) {
				tempNome = "Pih-Too";
			}
			
			textNome.GetComponent<GUIText>().color = new Color (235.0f/255, 185/255.0f, 10.0f/255);
			textMsg.GetComponent<GUIText>().color = new Color (235.0f/255, 185/255.0f, 10.0f/255);
			
			perRebelde[Instance.gruposMortos].GetComponent<Animator>().SetTrigger("Falando");
			Invoke ("DesligandoTriggerMensagem", 0.1f);
		}

		textNome.GetComponent<GUIText>().text = tempNome;
		textMsg.GetComponent<GUIText>().text = qualMsg.mensagem;

		if (qualMsg.playerRadar) {
			SoundManager.Som (p1Fala[Random.Range(0, p1Fala.Length)]);
		}
		else {
			SoundManager.Som (p2Fala[Random.Range(0, p2Fala.Length)]);
		}

		if (!finalMessage) {
			Invoke ("DesligandoMensagem", 4.5f);
		}
	}

	void DesligandoTriggerMensagem () {
		perRadar.GetComponent<Animator>().ResetTrigger("Falando");
		perRebelde[Instance.gruposMortos].GetComponent<Animator>().ResetTrigger("Falando");
	}
	
	/// <summary>
	/// Cancelling the pending call stops an earlier message's 4.5 second timer from clearing a
	/// newer message.
	/// </summary>
	void DesligandoMensagem () {
		CancelInvoke ("DesligandoMensagem");
		mensagemAMostra = false;
		textNome.GetComponent<GUIText>().text = string.Empty;
		textMsg.GetComponent<GUIText>().text = string.Empty;
	}
	
	#endregion
}

/// <summary>
/// Serializable so message pools can be filled in the Inspector; playerRadar chooses the speaker's
/// colour, name, animation and voice pool.
/// </summary>
[System.Serializable]
public class InformacoesMensagens {
	
	public bool playerRadar;
	string name = "";
	public string mensagem = "";
}
