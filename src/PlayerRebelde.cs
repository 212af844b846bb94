/*
 * Drives the rebel player, who controls three radar groups drawn at random in Start; every other
 * group is handed to InicioNaveIA. Each physics step, the selected group moves at full speed in
 * the direction of the second input axes. The other living groups slow toward zero and, unless
 * their AI has already started, get an AI handover scheduled 2 to 3 s later through an iTween
 * delay. Return or joystick button 3 cycles the selection, skipping dead or dying groups.
 * VerificandoTiroRecebido checks radar shots against the controlled groups: a hit kills a group
 * and advances the portrait in GameManager.perRebelde, and when no controlled group is left alive
 * GameManager.TerminouJogo starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerRebelde : MonoBehaviour {
	public float velMovGrupo;
	public float velDesaceleracao;
	public float radTiro;
	public float velTreshold = 0.2f;
	public GameObject[] personagens = new GameObject[3];
	public GruposDentroRadar[] gruposPossiveis;
	public GameObject[] bombaCheia;
	public GameObject[] bombaCheiaMoldura;
	public AudioClip morreuGrupo;
	public AudioClip alternarGrupo;
	public AudioClip perdendoMonitor;

	/// <summary>
	/// Always holds three entries, filled in SelecaoGruposDoUsuario. currentGroup indexes it, and
	/// bombaCheia and bombaCheiaMoldura are read with the same indices.
	/// </summary>
	private GruposDentroRadar[] gruposControlaveis = new GruposDentroRadar[3];
	private int currentGroup;
	private int gruposMortos;
	private Transform posEsqSup;
	private Transform posEsqInf;
	private Transform posDirSup;
	private Transform posDirInf;

	private static PlayerRebelde instance;
	
	/// <summary>
	/// Records the slot selected when a switch began, so the third attempt cannot announce a
	/// landing back on it.
	/// </summary>
	private int grupoAntesDaTroca;

	public static PlayerRebelde Instance
	{
		get{ return instance; }
	}

	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		posEsqInf = GameManager.Instance.posEsqInf;
		posEsqSup = GameManager.Instance.posEsqSup;
		posDirInf = GameManager.Instance.posDirInf;
		posDirSup = GameManager.Instance.posDirSup;

		currentGroup = 0;
		gruposMortos = 0;

		for(int i = 0; i < bombaCheia.Length; i++){
			bombaCheia[i].SetActive(false);
		}

		SelecaoGruposDoUsuario();
	}
	
	// Update is called once per frame
	void Update () {
		// Clears both portrait triggers every frame, before the pause check, so a trigger set by a
		// switch or a loss lasts at most until the next frame.
		GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().ResetTrigger("TrocandoNave");
		GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().ResetTrigger("PerdendoNave");
		if(GameManager.Instance.jogoAcabou || GameManager.Instance.jogoPausado){
			return;
		}

		if(Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.Joystick1Button3)){
			AlternandoEntreGrupos();
		}

		VerificandoFinalDeJogo();

	}

	void FixedUpdate(){
		if(GameManager.Instance.jogoAcabou||GameManager.Instance.jogoPausado){
			return;
		}
		MovimentandoGrupo();
		VerificandoBombas();
	}
	
	void VerificandoBombas(){
		for(int i = 0; i < gruposControlaveis.Length; i++){
			// Dead groups keep their last bomb indicator state; only living groups are updated.
			if(!gruposControlaveis[i].jaMorri){
				if(gruposControlaveis[i].hasBomb){
					bombaCheia[i].SetActive(true);
				} else {
					bombaCheia[i].SetActive(false);
				}
			}
		}

		// The frame highlight is shown only on the selected slot.
		for(int i = 0; i < gruposControlaveis.Length; i++){
			if(i == currentGroup){
				bombaCheiaMoldura[i].SetActive(true);
			} else {
				bombaCheiaMoldura[i].SetActive(false);
			}
		}
	}

	void VerificandoFinalDeJogo(){
		int gruposVivos = 0;
		for(int i = 0; i < gruposControlaveis.Length; i++){
			if(!gruposControlaveis[i].jaMorri){
				gruposVivos ++;
			}
		}
			
		// This check runs each frame the game is neither over nor paused, so the end coroutine is
		// started again on each such frame while the count is zero.
		if(gruposVivos <= 0){
			StartCoroutine(GameManager.Instance.TerminouJogo(true, Vector3.zero));
		}
			
	}
	
	/// <summary>
	/// Places every possible group at a random point within the corner bounds, drawing again until
	/// the point is at least twice radTiro from every bomb position. With radTiro 1, any point
	/// closer than 2 to a bomb is rejected.
	/// </summary>
	public void PosicionandoGrupos(Vector3[] posBombas){
		for(int i = 0; i < gruposPossiveis.Length; i++){
			Vector3 pos = new Vector3(UnityEngine.Random.Range(posDirInf.position.x, posEsqInf.position.x), 
			                          UnityEngine.Random.Range(posDirInf.position.y, posDirSup.position.y), 
			                          0);
			
			
			bool enc = false;
			do{
				enc = false;
				pos = new Vector3(UnityEngine.Random.Range(posDirInf.position.x, posEsqInf.position.x), 
				                  UnityEngine.Random.Range(posDirInf.position.y, posDirSup.position.y), 
				                  0);
				for(int j = 0; j < posBombas.Length;j++){
					if(Vector3.Distance(pos, posBombas[j]) < (radTiro * 2)){
						enc = true;
					}
				}
				
			}while(enc);
			
			gruposPossiveis[i].transform.position = pos;
		}
	}
	
	void SelecaoGruposDoUsuario(){
		List<GruposDentroRadar> tempList = new List<GruposDentroRadar>();
		for(int i = 0; i < gruposPossiveis.Length;i++){
			tempList.Add(gruposPossiveis[i]);
		}
		
		for(int i = 0; i < gruposControlaveis.Length; i++){
			// Drawing without replacement gives three distinct groups, so gruposPossiveis must
			// hold at least three.
			int sorteio = UnityEngine.Random.Range(0, tempList.Count);
			
			gruposControlaveis[i] = tempList[sorteio];
			gruposControlaveis[i].playerControled = true;
			tempList.RemoveAt(sorteio);
		}
		
		// The groups left in the list are not player-controlled, and each one starts its own AI.
		for(int i = 0; i < tempList.Count;i ++){
			tempList[i].InicioNaveIA();
		}
	}
	
	/// <summary>
	/// Tries up to three steps forward from the current slot, wrapping from 2 to 0; each failed
	/// step moves on through AlternandoGrupoDois and then AlternandoGrupoTres. Starting from 0 with
	/// group 1 dead, the selection lands on 2.
	/// </summary>
	void AlternandoEntreGrupos(){
		grupoAntesDaTroca = currentGroup;
		currentGroup++;
		if(currentGroup > 2){
			currentGroup = 0;
		}
		if(!gruposControlaveis[currentGroup].jaMorri && !gruposControlaveis[currentGroup].estouMorrendo){
			SoundManager.Som(alternarGrupo);

			if(GameManager.Instance.perRebelde != null){
				GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().SetTrigger("TrocandoNave");
			}
		} else {
			if(!GameManager.Instance.jogoAcabou){
				AlternandoGrupoDois();
			}
		}
	}

	void AlternandoGrupoDois(){
		currentGroup++;
		if(currentGroup > 2){
			currentGroup = 0;
		}
		if(!gruposControlaveis[currentGroup].jaMorri && !gruposControlaveis[currentGroup].estouMorrendo){
			SoundManager.Som(alternarGrupo);

			if(GameManager.Instance.perRebelde != null){
				GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().SetTrigger("TrocandoNave");
			}
		} else {
			if(!GameManager.Instance.jogoAcabou){
				AlternandoGrupoTres();
			}
		}
	}

	void AlternandoGrupoTres(){
		currentGroup++;
		if(currentGroup > 2){
			currentGroup = 0;
		}
		// By the third step currentGroup is back at the starting slot, which the last condition
		// refuses to announce, but the selection still stays there.
		if(!gruposControlaveis[currentGroup].jaMorri && !gruposControlaveis[currentGroup].estouMorrendo && currentGroup != grupoAntesDaTroca){
			SoundManager.Som(alternarGrupo);

			if(GameManager.Instance.perRebelde != null){
				GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().SetTrigger("TrocandoNave");
			}
		}
	}

	void MovimentandoGrupo(){
		// The input is reduced to its sign, so any tilt gives full velMovGrupo speed; a reading of
		// 0.3 becomes 1.
		float mx = Input.GetAxis("Horizontal2");
		if(mx < 0f){
			mx = -1f;
		} else if(mx > 0f){
			mx = 1f;
		}

		float my = Input.GetAxis("Vertical2");
		if(my < 0f){
			my = -1f;
		} else if(my > 0f){
			my = 1f;
		}
		
		gruposControlaveis[currentGroup].currentHorizontalSpeed = (mx * velMovGrupo);
		gruposControlaveis[currentGroup].currentVerticalSpeed = (my * velMovGrupo);
		
		
		for(int i = 0; i < gruposControlaveis.Length;i++){
			if(!gruposControlaveis[i].jaMorri){
				if(i == currentGroup){
					gruposControlaveis[i].estaChamandoIA = false;
					gruposControlaveis[i].MovimentandoByPlayer(gruposControlaveis[i].currentHorizontalSpeed, gruposControlaveis[i].currentVerticalSpeed);
				} else {
					if(!gruposControlaveis[i].iniciouNaveIA){
						// MoveTowards slows each idle group by at most velDesaceleracao per step;
						// a speed of 5 falls to 4.5 when velDesaceleracao is 0.5.
						gruposControlaveis[i].currentHorizontalSpeed = Mathf.MoveTowards(gruposControlaveis[i].currentHorizontalSpeed, 0, velDesaceleracao);
						gruposControlaveis[i].currentVerticalSpeed = Mathf.MoveTowards(gruposControlaveis[i].currentVerticalSpeed, 0, velDesaceleracao);
						
						gruposControlaveis[i].Movimentando(gruposControlaveis[i].currentHorizontalSpeed, gruposControlaveis[i].currentVerticalSpeed, false);
						
						// estaChamandoIA stops a second handover from being scheduled while one is
						// pending; selecting the group clears it. The slot index i is passed so
						// IniciandoAI receives it after the delay.
						if(!gruposControlaveis[i].estaChamandoIA){
							gruposControlaveis[i].estaChamandoIA = true;
							iTween.MoveTo(gameObject, iTween.Hash("delay", UnityEngine.Random.Range(2.0f, 3.0f), "oncompletetarget", gameObject,
							                                      "oncomplete", "IniciandoAI", "oncompleteparams", i));
						}
					}
				}
			}
		}
	}
	
	void IniciandoAI(int quem){
		gruposControlaveis[quem].AtivandoIAPlayer();
	}

	/// <summary>
	/// Plays the loss sound and sets the portrait trigger, then advances the portrait once the
	/// sound's length has passed.
	/// </summary>
	public void PerdendoMonitor(int qual){
		SoundManager.Som(perdendoMonitor);
		if(GameManager.Instance.perRebelde != null){
			GameManager.Instance.perRebelde[GameManager.Instance.gruposMortos].GetComponent<Animator>().SetTrigger("PerdendoNave");
		}
		Invoke("MudandoP2Personagem", perdendoMonitor.length);
	}

	void MudandoP2Personagem(){
		// The index is capped at 2, so after the third loss the last portrait stays; only the
		// entry at gruposMortos is left active.
		if(GameManager.Instance.gruposMortos < 2){
			GameManager.Instance.gruposMortos++;
		}
		for(int i = 0; i < GameManager.Instance.perRebelde.Length; i++){
			if(i == GameManager.Instance.gruposMortos){
				GameManager.Instance.perRebelde[i].SetActive(true);
			} else {
				GameManager.Instance.perRebelde[i].SetActive(false);
			}
		}
	}
	
	public bool VerificandoTiroRecebido(Vector3 onde){
		for(int i = 0; i < gruposControlaveis.Length; i++){
			if(!gruposControlaveis[i].jaMorri){
				// Only the first living controlled group within radTiro of the hit is killed, so
				// one shot never takes out two groups.
				if(Vector3.Distance(onde, gruposControlaveis[i].transform.position) < radTiro){
					SoundManager.Som(morreuGrupo);
					gruposControlaveis[i].Morrendo();
					// If there is a death sound, the monitor loss waits for its length through an
					// iTween delay; otherwise it happens at once.
					if(morreuGrupo!=null){
						iTween.MoveTo(gameObject, iTween.Hash("delay", morreuGrupo.length, "oncompletetarget", gameObject, "oncomplete", "PerdendoMonitor", "oncompleteparams", i));
					}else{
						PerdendoMonitor(i);
					}

					// Losing the selected group moves the selection on straight away.
					if(i == currentGroup){
						AlternandoEntreGrupos();
					}
					
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks every possible group, controlled or not, and kills the first living one in range,
	/// with no sound and no portrait change.
	/// </summary>
	public bool VerificandoTiroRecebidoNPC(Vector3 onde){
		for(int i = 0; i < gruposPossiveis.Length; i++){
			if(!gruposPossiveis[i].jaMorri){
				if(Vector3.Distance(onde, gruposPossiveis[i].transform.position) < radTiro){
					gruposPossiveis[i].Morrendo();
					return true;
				}
			}
		}
		return false;
	}
}
