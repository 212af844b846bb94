/*
 * Drives the radar player. Update reads the fire key, draws the three-segment charge bar, plays
 * the segment-gain sounds and aims the laser sprite. FixedUpdate moves the wrapping crosshair and
 * refills the bar. Both do nothing while GameManager reports the game as over or paused. A shot
 * needs at least 10 charge and possoAtirar, and then starts a chain of timed Invokes: the
 * animation trigger resets at 0.2 s, the laser shows at 0.3 s and hides at 0.5 s. After the length
 * of the charge sound, the bar loses 10, the shot prefab spawns and GameManager.Player1Atirou
 * starts at the crosshair.
 */
using UnityEngine;

public class PlayerRadar : MonoBehaviour {
	public GameObject mira;
	public GameObject prefabTiro;
	public GameObject barraObj1;
	public GameObject barraObj2;
	public GameObject barraObj3;
	public GameObject naveAnimacao;
	public GameObject tiroLaser;
	public float velMovMira;
	public float velRechargeTiro;
	public AudioClip somTiroCarregou;
	public AudioClip hitFalhou;
	public AudioClip ganhoTiroBarra;
	private Transform posEsqSup;
	private Transform posEsqInf;
	private Transform posDirSup;
	private Transform posDirInf;
	
	/// <summary>
	/// Charge runs from 0 to valorBarraMax (30) and is split into three 10-point segments, each
	/// worth one shot.
	/// </summary>
	private float valorBarraMax;
	private float valorBarraAtual;
	private bool possoAtirar;

	/// <summary>
	/// Each flag records that the gain sound for its 10, 20 or 30 threshold has played. Start sets
	/// them all true, so the bar, which starts full, makes no sound at first.
	/// </summary>
	private bool tocouSomPos10;
	private bool tocouSomPos20;
	private bool tocouSomPos30;
	
	private bool mostrandoLinha;

	/// <summary>
	/// Set in Awake by the last PlayerRadar to wake; other classes reach it through Instance.
	/// </summary>
	private static PlayerRadar instance;



    public static PlayerRadar Instance
    {
        get{ return instance; }
    }
	
	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		tocouSomPos10 = true;
		tocouSomPos20 = true;
		tocouSomPos30 = true;
		
		valorBarraMax = 30.0f;
		valorBarraAtual = valorBarraMax;
		possoAtirar = true;
		tiroLaser.GetComponent<SpriteRenderer>().enabled = false;
		naveAnimacao.GetComponent<SpriteRenderer>().enabled = false;
		// The four corner transforms bound the crosshair, so GameManager.Instance must already
		// hold them when Start runs.
		posEsqInf = GameManager.Instance.posEsqInf;
		posEsqSup = GameManager.Instance.posEsqSup;
		posDirInf = GameManager.Instance.posDirInf;
		posDirSup = GameManager.Instance.posDirSup;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.jogoAcabou||GameManager.Instance.jogoPausado){
			return;
		}
		AtirandoEmAlgo();
		MostrandoBarraNovo();
		SomBarra();
		LaserMiraRotacao();
	}
	
	void FixedUpdate(){
		if(GameManager.Instance.jogoAcabou||GameManager.Instance.jogoPausado){
			return;
		}
		MovimentandoMira();
		RegenerandoBarra();
	}

	public void ResetTriggersAnimacao(){
		GameManager.Instance.perRadar.GetComponent<Animator>().ResetTrigger("ErrouTiro");
		GameManager.Instance.perRadar.GetComponent<Animator>().ResetTrigger("AcertouTiro");
	}

	public void ResetTriggerAnimacaoAtirando(){
		GameManager.Instance.perRadar.GetComponent<Animator>().ResetTrigger("Atirando");
	}

	/// <summary>
	/// Moves the crosshair along the input axes each physics step, and plays its audio while either
	/// axis has a magnitude of 0.02 or more.
	/// </summary>
	void MovimentandoMira(){
		Vector3 m = mira.transform.position;
		mira.transform.position = new Vector3(m.x + Input.GetAxis("Horizontal") * velMovMira, m.y + Input.GetAxis("Vertical") * velMovMira, m.z);

		AudioSource a = mira.GetComponent<AudioSource>();

		if(Mathf.Abs(Input.GetAxis("Horizontal")) < 0.02f && Mathf.Abs(Input.GetAxis("Vertical")) < 0.02f){
			if(a.isPlaying){
				a.Stop();
			}
		} else {
			if(!a.isPlaying){
				a.Play();
			}
		}

		m = mira.transform.position;
		float mx = m.x;
		float my = m.y;
		
		// Leaving through one side puts the crosshair on the opposite side; for example, an x past
		// the right corner jumps to the left corner's x.
		if(m.x > posDirInf.position.x){
			mx = posEsqInf.position.x;
		}
		if(m.x < posEsqInf.position.x){
			mx = posDirInf.position.x;
		}
		
		if(m.y > posEsqSup.position.y){
			my = posEsqInf.position.y;
		}
		if(m.y < posEsqInf.position.y){
			my = posEsqSup.position.y;
		}
		
		mira.transform.position = new Vector3(mx, my, m.z);
		
	}
	
	void AtirandoEmAlgo(){
		if(Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.Joystick1Button2)){
			// possoAtirar stays false until PossoAtirarNovamente runs, so any press during the
			// charge sound plays the fail sound instead.
			if(valorBarraAtual >= 10.0f && possoAtirar){
				GameManager.Instance.MostrandoMensagem(GameManager.Instance.capShoot[Random.Range(0, GameManager.Instance.capShoot.Length) ], false, false);
				GameManager.Instance.perRadar.GetComponent<Animator>().SetTrigger("Atirando");
				Invoke("ResetTriggerAnimacaoAtirando", 0.2f);
				possoAtirar = false;
				
				SoundManager.Som(somTiroCarregou);
				// The charge is spent only when this Invoke fires, so the bar keeps its value
				// while the sound plays.
				Invoke("PossoAtirarNovamente", somTiroCarregou.length);
				Invoke("InicioLaser", 0.3f);
				Invoke("DesligandoTiroEspecialNave", 0.5f);
				naveAnimacao.GetComponent<SpriteRenderer>().enabled = true;
				naveAnimacao.GetComponent<Animator>().SetTrigger("Atirou");
			} else {
				SoundManager.Som(hitFalhou);
			}
		}
	}
	
	void InicioLaser(){
		mostrandoLinha = true;
		// Stretches the laser's y scale to reach the crosshair; a distance of 2 units gives a
		// scale of 12.5.
		tiroLaser.transform.localScale = new Vector3(0.125f, Vector2.Distance(tiroLaser.transform.position, mira.transform.position) * 6.25f, 1.0f);
		tiroLaser.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void LaserMiraRotacao(){
		tiroLaser.transform.Rotate(new Vector3(0,0,1), Vector3.Angle(tiroLaser.transform.position, mira.transform.position));
		// Points the laser's local up axis at the crosshair. Atan2 gives the angle from +x, and
		// subtracting 90 turns it toward +y, so a target straight above gives 90 - 90 = 0.
		Vector3 diff = mira.transform.position - tiroLaser.transform.position;
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		tiroLaser.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle - 90)); 
	}
	
	void DesligandoTiroEspecialNave(){
		mostrandoLinha = false;
		naveAnimacao.GetComponent<SpriteRenderer>().enabled = false;
		tiroLaser.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void PossoAtirarNovamente(){
		possoAtirar = true;
		// Firing needed at least 10 charge and regeneration only adds to it, so this subtraction
		// leaves the bar at 0 or more.
		valorBarraAtual -= 10.0f;
		
		if(prefabTiro!=null){
			GameObject.Instantiate(prefabTiro, mira.transform.position, prefabTiro.transform.rotation);
		}
		StartCoroutine(GameManager.Instance.Player1Atirou(mira.transform.position));
	}

	void SomBarra(){
		// Each sound plays once, when its threshold is crossed upward. The resets below re-arm a
		// threshold only after the charge falls under it; firing from 30 down to 20 re-arms only
		// the 30 sound.
		if(valorBarraAtual >= 10.0f && !tocouSomPos10){
			SoundManager.Som(ganhoTiroBarra);
			tocouSomPos10 = true;
		} 

		if(valorBarraAtual >= 20.0f && !tocouSomPos20){
			SoundManager.Som(ganhoTiroBarra);
			tocouSomPos20 = true;
		}

		if(valorBarraAtual >= 30.0f && !tocouSomPos30){
			SoundManager.Som(ganhoTiroBarra);
			tocouSomPos30 = true;
		}

		if(valorBarraAtual < 30.0f){
			tocouSomPos30 = false;
		}

		if(valorBarraAtual < 20.0f){
			tocouSomPos20 = false;
		}

		if(valorBarraAtual < 10.0f){
			tocouSomPos10 = false;
		}
	}
	
	void RegenerandoBarra(){
		// Adds velRechargeTiro every physics step and clamps the result at valorBarraMax.
		valorBarraAtual += velRechargeTiro;
		if(valorBarraAtual > valorBarraMax){
			valorBarraAtual = valorBarraMax;
		}
	}
	
	void MostrandoBarraNovo(){
		float porcentagem;
		
		// Only one segment is ever partial; at a charge of 14, segment 1 is full, segment 2 is
		// scaled to 0.4 and segment 3 is empty.
		if(valorBarraAtual < 10.0f){
			porcentagem = valorBarraAtual/10.0f;
			barraObj1.transform.localScale = new Vector3(porcentagem, 1, 1);
			barraObj2.transform.localScale = new Vector3(0, 1, 1);
			barraObj3.transform.localScale = new Vector3(0, 1, 1);
		} else if (valorBarraAtual < 20.0f){
			porcentagem = (valorBarraAtual - 10.0f)/10.0f;
			barraObj1.transform.localScale = new Vector3(1, 1, 1);
			barraObj2.transform.localScale = new Vector3(porcentagem, 1, 1);
			barraObj3.transform.localScale = new Vector3(0, 1, 1);
		} else {
			porcentagem = (valorBarraAtual - 20.0f)/10.0f;
			barraObj1.transform.localScale = new Vector3(1, 1, 1);
			barraObj2.transform.localScale = new Vector3(1, 1, 1);
			barraObj3.transform.localScale = new Vector3(porcentagem, 1, 1);
		}

	}
}
