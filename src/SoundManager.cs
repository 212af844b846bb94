/*
 * Plays each scene's background music by crossfading between two looping AudioSources, and plays
 * one-shot button and effect sounds. All of it runs through one SoundManager reached by static
 * methods. Awake builds a child object holding the AudioListener, with the two music sources
 * beneath it. MusicaFundo loads the scene's clip into the idle source and uses named iTween volume
 * tweens to fade it in while the other source fades out. When that fade-out ends, its callback
 * stops the source and swaps the two "active" flags.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	/// <summary>
	/// When true, the listener follows the scene's SoundManagerListener each frame and effects play
	/// from sources attached to it. When false, the listener stays at the origin and effects use
	/// PlayClipAtPoint there.
	/// </summary>
	public bool	detectAudioListener;
	
	public AudioClip	somBotao;
	
	public MusicasDeFundo	musicasDeFundo;
	
	/// <summary>
	/// Checked by Botao and Som before anything plays; only LigarSFX and DesligarSFX change it
	/// after initialisation.
	/// </summary>
	[HideInInspector]
	public	bool	sfxOn;
	[HideInInspector]
	public	bool	musicaDeFundoOn;
	
	///////////////////////////////////////////////////
	private	GameObject	musicaFundoPai;
	private GameObject	musicaFundoFilhoUmObjeto;
	private GameObject	musicaFundoFilhoDoisObjeto;
	
	/// <summary>
	/// Owns the AudioListener; the music parent hangs under it, so both music sources always sit at
	/// the listener's position.
	/// </summary>
	private GameObject	objetoListener;
	///////////////////////////////////////////////////
	
	private AudioSource musicaFundoFilhoUm;
	private AudioSource musicaFundoFilhoDois;
	
	
	/// <summary>
	/// Marks source one as current. During a crossfade both flags are true, and the DesligarFilhoUm
	/// or DesligarFilhoDois callback settles which one remains.
	/// </summary>
	private	bool	filhoUmAtivado;
	private	bool	filhoDoisAtivado;
	
	///////////////////////////////////////////////////
	
	private static SoundManager instance;
	
	/// <summary>
	/// Only the first Awake sets this. The static methods read it without a null check, so a
	/// SoundManager must have run Awake first.
	/// </summary>
	public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }
	
	void Awake()
	{
		// A later SoundManager removes itself here and never builds its own listener or sources,
		// so the first instance stays in charge.
		if (Instance != null)
        {
            Destroy(this);
            return;
        }
        
		instance = this;
		InicializacaoDeParametros();
	}
	
	void InicializacaoDeParametros()
	{
		
		filhoUmAtivado	= false;
		filhoDoisAtivado	= false;
		
		sfxOn = true;
		musicaDeFundoOn = true;
		
		
		// The objects are built in this order because each one is parented to an earlier one:
		// listener, music parent, then the two sources.
		objetoListener = new GameObject();
		objetoListener.AddComponent<AudioListener>();
		objetoListener.transform.parent = transform;
		objetoListener.transform.localPosition = Vector3.zero;
		objetoListener.name = "Objeto Listener";
		
		musicaFundoPai = new GameObject();
		musicaFundoPai.transform.parent = objetoListener.transform;
		musicaFundoPai.transform.localPosition = Vector3.zero;
		
		musicaFundoPai.name = "Musicas de Fundo";
		
		musicaFundoFilhoUmObjeto = new GameObject();
		musicaFundoFilhoUmObjeto.transform.parent = musicaFundoPai.transform;
		musicaFundoFilhoUmObjeto.transform.localPosition = Vector3.zero;
		
		musicaFundoFilhoUm = musicaFundoFilhoUmObjeto.AddComponent<AudioSource>();
		
		// Looping, not playing on awake, and starting at volume 0, so the first fade-in rises from
		// silence.
		musicaFundoFilhoUm.loop = true;
		musicaFundoFilhoUm.playOnAwake = false;
		musicaFundoFilhoUm.volume = 0;
		
		musicaFundoFilhoUmObjeto.name = "Musicas de Fundo 1";

		musicaFundoFilhoDoisObjeto = new GameObject();
		musicaFundoFilhoDoisObjeto.transform.parent = musicaFundoPai.transform;
		musicaFundoFilhoDoisObjeto.transform.localPosition = Vector3.zero;
		
		musicaFundoFilhoDois = musicaFundoFilhoDoisObjeto.AddComponent<AudioSource>();
		
		musicaFundoFilhoDois.loop = true;
		musicaFundoFilhoDois.playOnAwake = false;
		musicaFundoFilhoDois.volume = 0;
		
		musicaFundoFilhoDoisObjeto.name = "Musicas de Fundo 2";
		
	}
	
	
	void Update()
	{
		if(detectAudioListener)
		{
			if(SoundManagerListener.Instance!=null)
				objetoListener.transform.position = SoundManagerListener.Instance.transform.position;
			else
				objetoListener.transform.position = Vector3.zero;
		}
		else
		{
			objetoListener.transform.position = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Called from SoundManagerSomCena.Start in each scene; does nothing while music is switched
	/// off.
	/// </summary>
	public static void MusicaFundo(){
		
		if(!Instance.musicaDeFundoOn)		
		{
			return;	
		}
		
		Instance._MusicaFundo();
	}
	
	/// <summary>
	/// Branches on which source is current: source one (tested first, so it wins while both flags
	/// are true), source two, or neither. Entries whose nomeCena equals the loaded scene are
	/// handled, and a scene with no entry keeps the current music. The loop does not stop at the
	/// first match, so every entry with that name is processed.
	/// </summary>
	void _MusicaFundo()
	{

		if(filhoUmAtivado)
		{
			for(int i=0;i<musicasDeFundo.musicasPorCena.Length;i++)
			{
				if(musicasDeFundo.musicasPorCena[i].nomeCena==Application.loadedLevelName)
				{
					// A different clip loads into source two and fades up to volumeMaximo while
					// source one fades to 0 over tempoTransicao seconds. DesligarFilhoUm then
					// hands the current role to source two. A null clip skips the fade-in, leaving
					// the scene silent.
					if(musicasDeFundo.musicasPorCena[i].musica!= musicaFundoFilhoUm.clip)//se a musica indicada for diferente da atual
					{
						if(musicasDeFundo.musicasPorCena[i].musica!=null)
						{
							Instance.musicaFundoFilhoDois.clip = musicasDeFundo.musicasPorCena[i].musica;
							Instance.musicaFundoFilhoDois.Play();
							
							Instance.filhoDoisAtivado = true;
							
							
							iTween.AudioTo(Instance.musicaFundoFilhoDoisObjeto , iTween.Hash(
								"time", musicasDeFundo.tempoTransicao,
								"volume", musicasDeFundo.volumeMaximo,
								"easetype", iTween.EaseType.linear,
								"name","filhoDois"
								));
						}
						
						iTween.AudioTo(Instance.musicaFundoFilhoUmObjeto , iTween.Hash(
							"time", musicasDeFundo.tempoTransicao,
							"volume", 0f,
							"easetype", iTween.EaseType.linear,
							"oncompletetarget", this.gameObject,
							"oncomplete", "DesligarFilhoUm",
							"name","filhoUm"
							));
					}
					else
					{
						// The same clip is already playing, so only its volume is restored. For
						// example, if a fade-out was cancelled at 0.3 and volumeMaximo is 0.8,
						// this tweens it from 0.3 back to 0.8. A crossfade to source two still under
						// way is cancelled, and source two fades out.
						if(filhoDoisAtivado)
						{
							try{
								iTween.StopByName("filhoUm");
								iTween.StopByName("filhoDois");
							}catch{}
							
							iTween.AudioTo(Instance.musicaFundoFilhoDoisObjeto , iTween.Hash(
								"time", musicasDeFundo.tempoTransicao,
								"volume", 0f,
								"easetype", iTween.EaseType.linear,
								"oncompletetarget", this.gameObject,
								"oncomplete", "DesligarFilhoDois",
								"name","filhoDois"
								));
						}
						if(musicaFundoFilhoUm.volume != musicasDeFundo.volumeMaximo)
						{
							iTween.AudioTo(Instance.musicaFundoFilhoUmObjeto , iTween.Hash(
								"time", musicasDeFundo.tempoTransicao,
								"volume", musicasDeFundo.volumeMaximo,
								"easetype", iTween.EaseType.linear,
								"name","filhoUm"
								));
						}
					}
				}
			}
		}
		else if(filhoDoisAtivado)
		{
			
			for(int i=0;i<musicasDeFundo.musicasPorCena.Length;i++)
			{
				if(musicasDeFundo.musicasPorCena[i].nomeCena==Application.loadedLevelName)
				{
					// Mirror of the source-one branch with the roles swapped; DesligarFilhoDois
					// hands the current role back to source one.
					if(musicasDeFundo.musicasPorCena[i].musica!=musicaFundoFilhoDois.clip)
					{
						if(musicasDeFundo.musicasPorCena[i].musica!=null)
						{
							Instance.musicaFundoFilhoUm.clip = musicasDeFundo.musicasPorCena[i].musica;
							Instance.musicaFundoFilhoUm.Play();
						
							Instance.filhoUmAtivado = true;
						
						
							iTween.AudioTo(Instance.musicaFundoFilhoUmObjeto , iTween.Hash(
								"time", musicasDeFundo.tempoTransicao,
								"volume", musicasDeFundo.volumeMaximo,
								"easetype", iTween.EaseType.linear,
								"name","filhoUm"
								));
						}
						
						iTween.AudioTo(Instance.musicaFundoFilhoDoisObjeto , iTween.Hash(
							"time", musicasDeFundo.tempoTransicao,
							"volume", 0f,
							"easetype", iTween.EaseType.linear,
							"oncompletetarget", this.gameObject,
							"oncomplete", "DesligarFilhoDois",
							"name","filhoDois"
							));
					}
					else
					{
						if(musicaFundoFilhoDois.volume != musicasDeFundo.volumeMaximo)
						{
							iTween.AudioTo(Instance.musicaFundoFilhoDoisObjeto , iTween.Hash(
								"time", musicasDeFundo.tempoTransicao,
								"volume", musicasDeFundo.volumeMaximo,
								"easetype", iTween.EaseType.linear,
								"name","filhoDois"
								));
						}
					}
				}
			}
			
		}
		else//inicial, as duas musicas estao desligadas
		{
	
			// At startup the scene's clip goes straight into source one and fades up from 0. A
			// null clip leaves both flags false.
			for(int i=0;i<musicasDeFundo.musicasPorCena.Length;i++)
			{
				if(musicasDeFundo.musicasPorCena[i].nomeCena==Application.loadedLevelName)
				{
					if(musicasDeFundo.musicasPorCena[i].musica!=null)
					{
						Instance.musicaFundoFilhoUm.clip = musicasDeFundo.musicasPorCena[i].musica;
						Instance.musicaFundoFilhoUm.Play();
				
						iTween.AudioTo(Instance.musicaFundoFilhoUmObjeto , iTween.Hash(
							"time", musicasDeFundo.tempoTransicao,
							"volume", musicasDeFundo.volumeMaximo,
							"easetype", iTween.EaseType.linear,
							"name","filhoUm"
							));
						
						Instance.filhoUmAtivado = true;
					}
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// iTween calls this by name on this GameObject when source one finishes fading out. It marks
	/// source two current even if no clip was loaded there, so the next MusicaFundo loads the new
	/// clip into source one.
	/// </summary>
	void DesligarFilhoUm()
	{
		Instance.musicaFundoFilhoUm.Stop();
		Instance.musicaFundoFilhoUm.clip = null;
		
		Instance.filhoUmAtivado = false;	
		Instance.filhoDoisAtivado = true;	
	}
	
	void DesligarFilhoDois()
	{
		Instance.musicaFundoFilhoDois.Stop();
		Instance.musicaFundoFilhoDois.clip = null;
		
		Instance.filhoUmAtivado = true;	
		Instance.filhoDoisAtivado = false;	
		
	}
	
	///////////////////////////////////////////////////
	
	public static void	MusicaFundoDesligar()
	{
		Instance._MusicaFundoDesligar();
	}
	void _MusicaFundoDesligar()
	{
		// Cancelling the named tweens first stops an older fade, and its completion callback, from
		// running against the new one. Exceptions from StopByName are swallowed.
		try{
			iTween.StopByName("filhoUm");
			iTween.StopByName("filhoDois");
		}catch{}
		
		if(filhoUmAtivado)
		{
			iTween.AudioTo(Instance.musicaFundoFilhoUmObjeto , iTween.Hash(
				"time", musicasDeFundo.tempoTransicao,
				"volume", 0f,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", this.gameObject,
				"oncomplete", "DesligarFilhoUm",
				"name","filhoUm"
				));
		}
		if(filhoDoisAtivado)
		{
			iTween.AudioTo(Instance.musicaFundoFilhoDoisObjeto , iTween.Hash(

				"time", musicasDeFundo.tempoTransicao,
				"volume", 0f,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", this.gameObject,
				"oncomplete", "DesligarFilhoDois",
				"name","filhoDois"
				));
		}
		
		// Takes effect at once, while the sources keep sounding until their fade-outs finish.
		musicaDeFundoOn = false;
	}
	public static void MusicaFundoLigar()
	{
		Instance._MusicaFundoLigar();
	}
	void _MusicaFundoLigar()
	{
		try{
			iTween.StopByName("filhoUm");
			iTween.StopByName("filhoDois");
		}catch{}
		
		// If music was switched off mid-fade, the cancelled tween never calls DesligarFilhoUm, so
		// MusicaFundo finds the same clip and fades it back up. If the fade had already finished,
		// source two is current with no clip, so the scene's clip is reloaded into source one.
		musicaDeFundoOn = true;
		
		MusicaFundo();
		
	}
	
	
	///////////////////////////////////////////////////
	
	public	static void DesligarSFX(){
		Instance._DesligarSFX();
	}
	
	void _DesligarSFX()
	{
		Instance.sfxOn = false;
	}
	
	
	public static void LigarSFX(){
		Instance._LigarSFX();
	}
	
	void _LigarSFX()
	{
		Instance.sfxOn = true;
	}
	
	
	public static void Botao(){
		
		if(!Instance.sfxOn)
			return;
		
		Instance._Botao();
	}
	
	void _Botao()
	{
		if(somBotao!=null)
		{	
			// A temporary AudioSource on the listener plays the clip and is destroyed after the
			// clip's length in seconds. Quick repeats add several components that play over each
			// other.
			if(detectAudioListener)
			{
				AudioSource fonteTemporaria =	objetoListener.AddComponent<AudioSource>();
				fonteTemporaria.playOnAwake = false;
				fonteTemporaria.clip = somBotao;
				fonteTemporaria.Play();
				Destroy(fonteTemporaria,somBotao.length);
			}
			else
			{
				// In this mode Update holds the listener at the origin, so a clip played at
				// Vector3.zero is heard at the listener.
				AudioSource.PlayClipAtPoint(somBotao,Vector3.zero);
			}
		}
		
	}
	
	public static void Som(AudioClip clipe){
		
		if(!Instance.sfxOn)
			return;
		
		Instance._Som(clipe);
	}
	
	void _Som(AudioClip clipe)
	{
		if(clipe!=null)
		{	
			if(detectAudioListener)
			{
				AudioSource fonteTemporaria =	objetoListener.AddComponent<AudioSource>();
				fonteTemporaria.playOnAwake = false;
				fonteTemporaria.clip = clipe;
				fonteTemporaria.Play();
				Destroy(fonteTemporaria,clipe.length);
			}
			else
			{
				AudioSource.PlayClipAtPoint(clipe,Vector3.zero);
			}
		}
	}
}



/// <summary>
/// Inspector settings: tempoTransicao is the length in seconds of every fade, and volumeMaximo is
/// the volume that fades rise to.
/// </summary>
[System.Serializable]	
public class MusicasDeFundo
{
	public	bool	ativarMudancaCena;
	public	float	tempoTransicao;
	public	float	volumeMaximo;
	
	/// <summary>
	/// Looked up by exact string comparison of nomeCena with Application.loadedLevelName.
	/// </summary>
	public	MusicaDeFundoEspecialCena[]	musicasPorCena;
}

[System.Serializable]	
public class MusicaDeFundoEspecialCena
{
	public	string	nomeCena = string.Empty;
	public AudioClip	musica = null;
}
