/*
 * The game's four scenes, built in code from the project's classes with their inspector values,
 * as the Unity editor would hold them. Art is a blank Texture2D; sounds are named clips with a
 * length.
 */
using UnityEngine;

public static class Cenas {

	public static void Registrar () {
		Host.RegisterScene ("Inicio", Inicio);
		Host.RegisterScene ("Menu", Menu);
		Host.RegisterScene ("Jogo", Jogo);
		Host.RegisterScene ("Vazia", Vazia);
	}

	static GameObject Objeto (string nome, float x = 0, float y = 0, GameObject pai = null) {
		GameObject objeto = new GameObject (nome);
		if (pai != null) {
			objeto.transform.parent = pai.transform;
		}
		objeto.transform.position = new Vector3 (x, y, 0);
		return objeto;
	}

	static GameObject Sprite (string nome, float x = 0, float y = 0, GameObject pai = null) {
		GameObject objeto = Objeto (nome, x, y, pai);
		objeto.AddComponent<SpriteRenderer> ();
		return objeto;
	}

	static GameObject Animado (string nome, float x = 0, float y = 0, GameObject pai = null) {
		GameObject objeto = Sprite (nome, x, y, pai);
		objeto.AddComponent<Animator> ();
		return objeto;
	}

	static GameObject Oculto (GameObject objeto) {
		objeto.SetActive (false);
		return objeto;
	}

	static GameObject Texto (string nome, float x, float y) {
		GameObject objeto = Objeto (nome, x, y);
		objeto.AddComponent<GUIText> ();
		objeto.AddComponent<GUITextSize> ().tamanhoLetraOriginal = 20;
		return objeto;
	}

	static AudioClip Som (string nome, float duracao = 0.5f) {
		return new AudioClip (nome, duracao);
	}

	static InformacoesMensagens Mensagem (bool playerRadar, string mensagem) {
		return new InformacoesMensagens { playerRadar = playerRadar, mensagem = mensagem };
	}

	static void ComumACena () {
		Objeto ("Main Camera", 0, 0).AddComponent<SoundManagerListener> ();
		Objeto ("LoadingScreenDone").AddComponent<LoadingScreenDone> ();
		Objeto ("SoundManagerSomCena").AddComponent<SoundManagerSomCena> ();
	}

	static void Inicio () {
		GameObject objetoUtils = Objeto ("Utils");
		Utils utils = objetoUtils.AddComponent<Utils> ();
		utils.guiSkin = new GUISkin ();
		utils.guiSkin.button.normal.background = new Texture2D (256, 64);
		objetoUtils.AddComponent<Imortalidade> ();

		GameObject objetoLoading = Objeto ("LoadingScreen");
		LoadingScreen loading = objetoLoading.AddComponent<LoadingScreen> ();
		loading.cenaVazia = "Vazia";
		loading.imagemLoading = new Texture2D (1600, 900);
		loading.progressBar = new Texture2D (512, 32);
		loading.progressBarBackground = new Texture2D (512, 32);
		loading.rProgressBar = new Rect (0, 380, 400, 20);
		loading.rProgressBackground = new Rect (0, 380, 400, 20);
		objetoLoading.AddComponent<Imortalidade> ();

		GameObject objetoSom = Objeto ("SoundManager");
		SoundManager som = objetoSom.AddComponent<SoundManager> ();
		som.somBotao = Som ("Botao", 0.2f);
		som.detectAudioListener = true;
		som.musicasDeFundo = new MusicasDeFundo {
			ativarMudancaCena = true,
			tempoTransicao = 1,
			volumeMaximo = 0.8f,
			musicasPorCena = new MusicaDeFundoEspecialCena[] {
				new MusicaDeFundoEspecialCena { nomeCena = "Inicio", musica = Som ("Musica Inicio", 60) },
				new MusicaDeFundoEspecialCena { nomeCena = "Menu", musica = Som ("Musica Menu", 60) },
				new MusicaDeFundoEspecialCena { nomeCena = "Jogo", musica = Som ("Musica Jogo", 90) }
			}
		};
		objetoSom.AddComponent<Imortalidade> ();

		MenuInicial titulo = Objeto ("Titulo").AddComponent<MenuInicial> ();
		titulo.cenaPrincipal = "Menu";
		titulo.clicouPassou = true;
		titulo.usarDelayAuto = true;
		titulo.delayAuto = 8;
		titulo.somIniciar = Som ("Iniciar");

		ComumACena ();
	}

	static void Menu () {
		Objeto ("ImortalidadePrincipal").AddComponent<ImortalidadePrincipal> ();

		MenuInicial menu = Objeto ("Menu").AddComponent<MenuInicial> ();
		menu.cenaPrincipal = "Jogo";
		menu.usarFadeTransicao = true;
		menu.fundoTela = new Texture2D (1600, 900);
		menu.creditos = "Radar - a game for two players, one radar and one rebel fleet.";

		GameObject fundo = Objeto ("Fundo");
		fundo.AddComponent<GUITexture> ().texture = new Texture2D (1024, 768);
		GUITextureTelaInteira telaInteira = fundo.AddComponent<GUITextureTelaInteira> ();
		telaInteira.calcularOnAwake = true;
		telaInteira.zeroPosition = true;
		telaInteira.retainProportion = true;

		ComumACena ();
	}

	static void Vazia () {
		Objeto ("LoadingScreenMobileDone").AddComponent<LoadingScreenMobileDone> ();
	}

	static void Jogo () {
		GameObject[] bombas = new GameObject[4];
		for (int i = 0; i < bombas.Length; i++) {
			bombas[i] = Sprite ("Bomba" + i);
			Sprite ("BombaVazia" + i, 0, 0, bombas[i]);
		}

		GruposDentroRadar[] grupos = new GruposDentroRadar[6];
		for (int i = 0; i < grupos.Length; i++) {
			GameObject grupo = Sprite ("Grupo" + i);
			grupos[i] = grupo.AddComponent<GruposDentroRadar> ();
			grupos[i].pegandoBomba = Som ("PegandoBomba");
			grupos[i].filhoAnimacao = Animado ("ExplosaoGrupo" + i, 0, 0, grupo);
		}

		GameObject caminho = Objeto ("Caminho");
		Objeto ("Ponto1", -4, 2.5f, caminho);
		Objeto ("Ponto2", 4, 2.5f, caminho);
		Objeto ("Ponto3", 4, -2.5f, caminho);
		Objeto ("Ponto4", -4, -2.5f, caminho);
		GameObject naveReal = Sprite ("NaveReal");

		GameObject mira = Sprite ("Mira");
		AudioSource somMira = mira.AddComponent<AudioSource> ();
		somMira.clip = Som ("Mira Movendo", 1);
		somMira.loop = true;
		somMira.playOnAwake = false;

		GameObject tiroLaser = Sprite ("TiroLaser");
		tiroLaser.AddComponent<LaserSegueNave> ().objSeguir = naveReal;
		LaserSegueNaveFixo linha = Sprite ("LinhaMira").AddComponent<LaserSegueNaveFixo> ();
		linha.objSeguir = naveReal;
		linha.mira = mira;

		GameObject perRadar = Animado ("PerRadar", -7, -4);
		GameObject[] perRebelde = { Animado ("PerRebelde0", 7, -4), Oculto (Animado ("PerRebelde1", 7, -4)), Oculto (Animado ("PerRebelde2", 7, -4)) };
		GameObject[] bombaCheia = new GameObject[3];
		GameObject[] bombaCheiaMoldura = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			bombaCheia[i] = Sprite ("BombaCheia" + i, 5 + i, 4);
			bombaCheiaMoldura[i] = Sprite ("MolduraBomba" + i, 5 + i, 4);
		}

		AnimacoesMissHit[] animacoesMiss = new AnimacoesMissHit[2];
		for (int i = 0; i < animacoesMiss.Length; i++) {
			animacoesMiss[i] = Animado ("AnimacaoMiss" + i).AddComponent<AnimacoesMissHit> ();
			animacoesMiss[i].tempo = 1.5f;
		}
		GameObject explosaoFinal = Oculto (Animado ("ExplosaoFinal"));
		explosaoFinal.AddComponent<ExplosaoFinal> ();

		Texto ("VitoriasP1", 0.05f, 0.95f).AddComponent<AnaliseVitorias> ().player1 = true;
		Texto ("VitoriasP2", 0.85f, 0.95f).AddComponent<AnaliseVitorias> ().player1 = false;

		PlayerRadarNave nave = Objeto ("PlayerRadarNave").AddComponent<PlayerRadarNave> ();
		nave.velocidade = 1.5f;
		nave.naveReal = naveReal;
		nave.path = caminho;

		PlayerRadar radar = Objeto ("PlayerRadar").AddComponent<PlayerRadar> ();
		radar.mira = mira;
		radar.barraObj1 = Sprite ("Barra1", -7, 3);
		radar.barraObj2 = Sprite ("Barra2", -6, 3);
		radar.barraObj3 = Sprite ("Barra3", -5, 3);
		radar.naveAnimacao = Animado ("NaveAnimacao", -7, -3);
		radar.tiroLaser = tiroLaser;
		radar.velMovMira = 0.1f;
		radar.velRechargeTiro = 0.1f;
		radar.somTiroCarregou = Som ("TiroCarregou", 0.6f);
		radar.hitFalhou = Som ("HitFalhou", 0.3f);
		radar.ganhoTiroBarra = Som ("GanhoTiroBarra", 0.3f);

		PlayerRebelde rebelde = Objeto ("PlayerRebelde").AddComponent<PlayerRebelde> ();
		rebelde.velMovGrupo = 0.04f;
		rebelde.velDesaceleracao = 0.004f;
		rebelde.radTiro = 0.6f;
		rebelde.personagens = perRebelde;
		rebelde.gruposPossiveis = grupos;
		rebelde.bombaCheia = bombaCheia;
		rebelde.bombaCheiaMoldura = bombaCheiaMoldura;
		rebelde.morreuGrupo = Som ("MorreuGrupo", 0.8f);
		rebelde.alternarGrupo = Som ("AlternarGrupo", 0.2f);
		rebelde.perdendoMonitor = Som ("PerdendoMonitor", 1);

		GameManager manager = Objeto ("GameManager").AddComponent<GameManager> ();
		manager.cenaInicial = "Menu";
		manager.bombas = bombas;
		manager.telaFinalRadar = Oculto (Sprite ("TelaFinalRadar"));
		manager.telaFinalRebelde = Oculto (Sprite ("TelaFinalRebelde"));
		manager.telaP1Win = Oculto (Sprite ("TelaP1Win"));
		manager.telaP2Win = Oculto (Sprite ("TelaP2Win"));
		manager.explosaoFinal = explosaoFinal;
		manager.p1Noise = Oculto (Sprite ("P1Noise"));
		manager.p2Noise = Oculto (Sprite ("P2Noise"));
		manager.textNome = Texto ("TextoNome", 0.24f, 0.17f);
		manager.textMsg = Texto ("TextoMensagem", 0.24f, 0.13f);
		manager.infoIdle = new InformacoesMensagens[] { Mensagem (true, "Scope is quiet. Too quiet."), Mensagem (false, "Stay low, keep moving.") };
		manager.capShoot = new InformacoesMensagens[] { Mensagem (true, "Firing!"), Mensagem (true, "Take this!") };
		manager.p2LostGroup = new InformacoesMensagens[] { Mensagem (false, "We lost a group!") };
		manager.p2BombCollect = new InformacoesMensagens[] { Mensagem (false, "Bomb secured.") };
		manager.ganhou = new InformacoesMensagens[] { Mensagem (true, "The sector is clear."), Mensagem (false, "The radar ship is down!") };
		manager.perRadar = perRadar;
		manager.perRebelde = perRebelde;
		manager.posEsqSup = Objeto ("EsquerdaSuperior", -8, 4.5f).transform;
		manager.posEsqInf = Objeto ("EsquerdaInferior", -8, -4.5f).transform;
		manager.posDirSup = Objeto ("DireitaSuperior", 8, 4.5f).transform;
		manager.posDirInf = Objeto ("DireitaInferior", 8, -4.5f).transform;
		manager.animHitMiss = animacoesMiss;
		manager.hitCerteiro = Som ("HitCerteiro");
		manager.hitJogadoFora = Som ("HitJogadoFora");
		manager.radarGanhou = Som ("RadarGanhou", 2);
		manager.rebeldeGanhou = Som ("RebeldeGanhou", 2);
		manager.p1Explodiu = Som ("P1Explodiu", 1.5f);
		manager.animhitMissSound = new AudioClip[] { Som ("MissHit0"), Som ("MissHit1") };
		manager.p1Fala = new AudioClip[] { Som ("FalaRadar", 1) };
		manager.p2Fala = new AudioClip[] { Som ("FalaRebelde", 1) };

		ComumACena ();
	}
}
