/*
 * Title menu drawn with immediate-mode GUI: Start loads cenaPrincipal, and Credits shows the
 * creditos text with a back button. When clicouPassou is set, the buttons are hidden and Fire1 or
 * any key starts the game instead, with Escape quitting. usarDelayAuto loads the game by itself
 * after delayAuto seconds. Screen switches can fade the GUI alpha out and back in through two
 * iTween value tweens.
 */
using UnityEngine;

public class MenuInicial : MonoBehaviour {

	#region VARIABLES

	public string cenaPrincipal;
	public string creditos;
	public AudioClip somIniciar;
	public bool usarDelayAuto, clicouPassou, usarFadeTransicao;
	public Texture2D fundoTela;
	
	/// <summary>
	/// Only 0 (main) and 10 (credits) are drawn; any other value shows just the background.
	/// </summary>
	int posicaoMenuAtual, posicaoMenuAtualCrossFade1, posicaoMenuAtualCrossFade2; //0:TELA INICIAL
	float guiAlpha;
	/// <summary>
	/// podeClicar is false during a fade, so other screen-switch requests are ignored until it
	/// finishes.
	/// </summary>
	bool podeClicar, crossFadePontoUmAtivado, jaCliquei;
	
	public float delayAuto, tempoFade = 0.3f;

	#endregion

	#region FUNCTIONS

	void Start () {
		Screen.showCursor = true;

		guiAlpha = 1f;
		posicaoMenuAtual = 0;
		podeClicar = true;
		jaCliquei = false;

		if (usarDelayAuto) {
			Invoke ("PassandoFase", delayAuto);
		}
	}

	void PassandoFase () {
		LoadingScreen.CarregarCenaDiferente (cenaPrincipal);
	}
	
	void OnGUI () {
		if (!clicouPassou) {
			MaquinaDeEstados (posicaoMenuAtual);
		}
	}

	void Update () {
		// jaCliquei makes the first key press the only one that plays the sound and requests the
		// load.
		if (clicouPassou && !jaCliquei) {
			if (LoadingScreen.cenaPronta && Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit ();
			}
			else if (LoadingScreen.cenaPronta) {
				if (Input.GetButtonDown ("Fire1") || Input.anyKeyDown) {
					jaCliquei = true;
					SoundManager.Som(somIniciar);
					LoadingScreen.CarregarCenaDiferente (cenaPrincipal);
				}
			}
		}
	}
	
	void MaquinaDeEstados (int variavelAAnalizar) {
		if (fundoTela != null) {
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), fundoTela);
		}
		
		// Lower GUI.depth draws on top; guiAlpha in GUI.color fades every control drawn after it.
		GUI.depth = -1;
		GUI.color = new Color (1, 1, 1, guiAlpha);
		
		switch (variavelAAnalizar) {
		case 0:
			{
				TelaInicial ();
				break;
			}
		case 10:
			{
				TelaCredits ();
				break;
			}
		}
		
		// The back button only appears on the credits screen and always returns to screen 0.
		if (variavelAAnalizar == 10) {
			Voltar (0);
		}
	}
	
	void TelaInicial () {
		// Buttons are centred: x is half the screen width minus ScaleWidth(100), for a width of
		// ScaleWidth(200).
		if (GUI.Button(new Rect(Screen.width / 2 - Utils.ScaleWidth(100), Screen.height / 2 - Utils.ScaleHeight(60), Utils.ScaleWidth(200), Utils.ScaleHeight(50)), "Start", Utils.skinEspecial.button)) {
			SoundManager.Botao ();
			LoadingScreen.CarregarCenaDiferente (cenaPrincipal);
		}
		if (GUI.Button(new Rect(Screen.width / 2 - Utils.ScaleWidth(100), Screen.height / 2 + Utils.ScaleHeight(10), Utils.ScaleWidth(200), Utils.ScaleHeight(50)), "Credits", Utils.skinEspecial.button)) {
			SoundManager.Botao ();
			FadeGUI (10);
		}
	}

	void TelaCredits () {
		GUI.Label(new Rect(Screen.width / 2 - Utils.ScaleWidth(300), Screen.height / 2 - Utils.ScaleHeight(150), Utils.ScaleWidth(600), Utils.ScaleHeight(250)), creditos, Utils.skinEspecial.label);
	}

	void Voltar (int posicao) {
		if (GUI.Button (new Rect (Screen.width - Utils.ScaleWidth(130), Screen.height - Utils.ScaleHeight(55), Utils.ScaleWidth(120), Utils.ScaleHeight(45)), "Voltar", Utils.skinEspecial.button) && podeClicar) {
			SoundManager.Botao ();
			FadeGUI (posicao);
		}
	}

	/// <summary>
	/// Without fading, the screen switches at once. With fading, alpha drops from 1 to 0 over
	/// tempoFade, the screen switches when that ends, and a second tween rises from 0 to 1 over 2 ×
	/// tempoFade and then re-enables clicks. With tempoFade 0.3, the GUI is dark at 0.3 s and fully
	/// visible at 0.9 s. Both tweens ignore timeScale.
	/// </summary>
	void FadeGUI (int novaPosicaoMenu) {
		if (!usarFadeTransicao && podeClicar) {
			posicaoMenuAtual = novaPosicaoMenu;
			return;
		}
		
		if (!podeClicar) {
			return;
		}
		podeClicar = false;
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "time", tempoFade, "easetype", iTween.EaseType.linear, "onupdate", "MudandoAlphaDown",
		                                         "oncompletetarget", gameObject, "oncomplete", "MudandoMenuInicio", "oncompleteparams", novaPosicaoMenu, "ignoretimescale", true));
		iTween.ValueTo (gameObject, iTween.Hash ("delay", tempoFade, "from", 0f, "to", 1f, "time", 2 * tempoFade, "easetype", iTween.EaseType.linear, "onupdate", "MudandoAlphaUp",
		                                         "oncompletetarget", gameObject, "oncomplete", "MudandoMenuFinal", "ignoretimescale", true));
	}

	/// <summary>
	/// Both callbacks only store the value that MaquinaDeEstados applies through GUI.color.
	/// </summary>
	void MudandoAlphaDown (float novoAlpha) {
		guiAlpha = novoAlpha;
	}

	void MudandoAlphaUp (float novoAlpha) {
		guiAlpha = novoAlpha;
	}

	void MudandoMenuInicio (int novaPosicaoMenu) {
		posicaoMenuAtual = novaPosicaoMenu;
	}

	void MudandoMenuFinal () {
		podeClicar = true;
	}		
	
	#endregion
	
}
