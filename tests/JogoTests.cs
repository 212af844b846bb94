/*
 * Game-scene tests. Through the constructor, each test starts in the Jogo scene one step after it
 * loads. It then moves objects, presses keys and waits simulated seconds, and checks state on the
 * GameManager, PlayerRadar, PlayerRebelde and SoundManager singletons or lines in Host.Log.
 * Expected timings are checked as pairs of waits, one too short and one long enough, so each pair
 * brackets when an effect should happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JogoTests : Cenario {

	/// <summary>
	/// C# runs the Cenario constructor first, so the world is reset and the scenes are registered
	/// before IrParaJogo walks into the game.
	/// </summary>
	public JogoTests () {
		IrParaJogo ();
	}

	static GameManager Jogo {
		get { return GameManager.Instance; }
	}

	static Transform Mira {
		get { return PlayerRadar.Instance.mira.transform; }
	}

	[Fact]
	public void PreparacaoDaPartida () {
		// One sign pair per bomb index, checked by multiplication so that a coordinate of zero
		// passes. Bomb 0 must sit at x ≤ 0, y ≥ 0; bomb 1 at x ≤ 0, y ≤ 0; bomb 2 at x ≥ 0, y ≥ 0;
		// bomb 3 at x ≥ 0, y ≤ 0.
		float[][] quartos = { new float[] { -1, 1 }, new float[] { -1, -1 }, new float[] { 1, 1 }, new float[] { 1, -1 } };
		for (int i = 0; i < 4; i++) {
			Vector3 bomba = Jogo.bombas[i].transform.position;
			Assert.True (bomba.x * quartos[i][0] >= 0 && bomba.y * quartos[i][1] >= 0);
			foreach (GruposDentroRadar grupo in PlayerRebelde.Instance.gruposPossiveis) {
				// Every group, player-controlled or not, must start at least twice radTiro from
				// every bomb. The 0.01 allows for float rounding.
				Assert.True (Vector3.Distance (grupo.transform.position, bomba) >= 2 * PlayerRebelde.Instance.radTiro - 0.01f);
			}
		}
		Assert.Equal (3, GruposP2 ().Length);
	}

	[Fact]
	public void MiraDaVoltaNaBorda () {
		// From 7.95, one frame of full right input must wrap the crosshair to exactly -8 and start
		// its AudioSource.
		Mira.position = new Vector3 (7.95f, 0, 0);
		Host.SetAxis ("Horizontal", 1);
		Host.Step ();
		Assert.Equal (-8, Mira.position.x);
		Assert.True (PlayerRadar.Instance.mira.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void TiroPrecisaDaBarraECustaDez () {
		// The log is counted first so that Imprimiu only sees sounds logged after these presses.
		int inicio = Host.Log.Count;
		Host.PressKey (KeyCode.Space);
		// Two presses in a row: the first must log TiroCarregou and the second HitFalhou.
		Host.PressKey (KeyCode.Space);
		Assert.True (Imprimiu ("sound TiroCarregou", inicio));
		Assert.True (Imprimiu ("sound HitFalhou", inicio));
		Assert.True (PlayerRadar.Instance.naveAnimacao.GetComponent<SpriteRenderer> ().enabled);
		// The laser sprite must be showing 0.3 s after the shot and hidden by 0.6 s.
		Host.Wait (0.3f);
		Assert.True (PlayerRadar.Instance.tiroLaser.GetComponent<SpriteRenderer> ().enabled);
		Host.Wait (0.3f);
		Assert.False (PlayerRadar.Instance.tiroLaser.GetComponent<SpriteRenderer> ().enabled);
		// Right after the shot, barraObj2 stays at full scale while barraObj3 drops to at most
		// 0.05. Two seconds later GanhoTiroBarra has played and barraObj3 is back at 1.
		Assert.Equal (1, PlayerRadar.Instance.barraObj2.transform.localScale.x);
		Assert.InRange (PlayerRadar.Instance.barraObj3.transform.localScale.x, 0, 0.05f);
		Assert.False (Imprimiu ("sound GanhoTiroBarra", inicio));
		Host.Wait (2);
		Assert.True (Imprimiu ("sound GanhoTiroBarra", inicio));
		Assert.Equal (1, PlayerRadar.Instance.barraObj3.transform.localScale.x);
	}

	[Fact]
	public void AcertarGrupoDoP2MudaRetrato () {
		GruposDentroRadar alvo = GruposP2 ()[0];
		Atirar (alvo);
		Assert.True (alvo.jaMorri);
		Assert.True (Imprimiu ("sound HitCerteiro"));
		// Three seconds after a player 2 group dies, the first rebel portrait is hidden and the
		// second is shown.
		Host.Wait (3);
		Assert.False (Jogo.perRebelde[0].activeSelf);
		Assert.True (Jogo.perRebelde[1].activeSelf);
	}

	[Fact]
	public void AcertarGrupoDaIAPausaComAnimacao () {
		GruposDentroRadar alvo = PlayerRebelde.Instance.gruposPossiveis.First (g => !g.playerControled);
		Atirar (alvo);
		Assert.True (alvo.jaMorri);
		// 0.3 s after an AI group is hit, the game is paused with exactly one hit/miss animation
		// active. 1.5 s later play resumes and every such animation is hidden again.
		Host.Wait (0.3f);
		Assert.True (Jogo.jogoPausado);
		Assert.Single (Jogo.animHitMiss, a => a.gameObject.activeSelf);
		Host.Wait (1.5f);
		Assert.False (Jogo.jogoPausado);
		Assert.DoesNotContain (Jogo.animHitMiss, a => a.gameObject.activeSelf);
	}

	[Fact]
	public void ErrarTocaHitJogadoFora () {
		foreach (GruposDentroRadar grupo in PlayerRebelde.Instance.gruposPossiveis) {
			// All groups go to one corner and the crosshair to the opposite one, so the shot
			// cannot land on any group.
			grupo.transform.position = new Vector3 (7, 4, 0);
		}
		Mira.position = new Vector3 (-7, -4, 0);
		Host.PressKey (KeyCode.Space);
		Host.Wait (0.7f);
		Assert.True (Imprimiu ("sound HitJogadoFora"));
		Assert.DoesNotContain (PlayerRebelde.Instance.gruposPossiveis, g => g.jaMorri);
	}

	[Fact]
	public void ReturnPulaGrupoMorto () {
		// Each Atual call also moves the current group one step right. Three Return presses cycle
		// through three different groups and back to a. After b is shot, Return from a skips b and
		// lands on c.
		GruposDentroRadar a = Atual ();
		Host.PressKey (KeyCode.Return);
		GruposDentroRadar b = Atual ();
		Host.PressKey (KeyCode.Return);
		GruposDentroRadar c = Atual ();
		Host.PressKey (KeyCode.Return);
		Assert.Same (a, Atual ());
		Assert.Equal (3, new[] { a, b, c }.Distinct ().Count ());
		Atirar (b);
		Host.PressKey (KeyCode.Return);
		Assert.Same (c, Atual ());
	}

	[Fact]
	public void GrupoDeixadoDesaceleraEDepoisVaga () {
		GruposDentroRadar a = Atual ();
		Host.PressKey (KeyCode.Return);
		// Ten steps after control passes on, the abandoned group's horizontal speed must be within
		// ±0.005, and iniciouNaveIA must still be false. It must turn true within 5 s.
		Host.Step (10);
		Assert.InRange (a.currentHorizontalSpeed, -0.005f, 0.005f);
		Assert.False (a.iniciouNaveIA);
		Ate (() => a.iniciouNaveIA, 5);
	}

	[Fact]
	public void LevarBombaAteANaveDaVitoriaAoP2 () {
		GruposDentroRadar grupo = Atual ();
		GameObject bomba = Jogo.bombas[2];
		// Putting the group on bomb 2 must pick the bomb up within two steps and show the first
		// bombaCheia object. 3 s later the bomb's own sprite is hidden and the sprite at index 1
		// of its GetComponentsInChildren result is shown.
		grupo.transform.position = bomba.transform.position;
		Host.Step (2);
		Assert.True (grupo.hasBomb);
		Assert.True (PlayerRebelde.Instance.bombaCheia[0].activeSelf);
		Host.Wait (3);
		Assert.False (bomba.GetComponent<SpriteRenderer> ().enabled);
		Assert.True (bomba.GetComponentsInChildren<SpriteRenderer> ()[1].enabled);

		// Reaching the real ship with the bomb ends the game on the next step and counts one
		// player 2 win. The P2 win screen must be up by 1.6 s, and the rebel end screen with its
		// message 2 s after that.
		grupo.transform.position = PlayerRadarNave.Instance.naveReal.transform.position;
		Host.Step ();
		Assert.True (Jogo.jogoAcabou);
		Assert.Equal (1, ImortalidadePrincipal.vitoriasPlayer2);
		Assert.True (Jogo.explosaoFinal.activeSelf);
		Host.Wait (1.6f);
		Assert.True (Jogo.telaP2Win.activeSelf);
		Host.Wait (2);
		Assert.True (Jogo.telaFinalRebelde.activeSelf);
		Assert.True (Imprimiu ("text TextoMensagem: The radar ship is down!"));
	}

	[Fact]
	public void P1VenceEContagemFica () {
		Vector3 nave = PlayerRadarNave.Instance.naveReal.transform.position;
		// The ship must move during the first second, so the later equality check shows that it
		// has stopped once the game is over.
		Host.Wait (1);
		Assert.NotEqual (nave, PlayerRadarNave.Instance.naveReal.transform.position);
		foreach (GruposDentroRadar grupo in GruposP2 ()) {
			Atirar (grupo);
		}
		Host.Step ();
		Assert.True (Jogo.jogoAcabou);
		nave = PlayerRadarNave.Instance.naveReal.transform.position;
		Host.Wait (2);
		Assert.Equal (nave, PlayerRadarNave.Instance.naveReal.transform.position);
		Assert.True (Jogo.telaP1Win.activeSelf);
		Host.Wait (2);
		Assert.True (Jogo.telaFinalRadar.activeSelf);
		Assert.Equal ("The sector is clear.", Jogo.textMsg.GetComponent<GUIText> ().text);
		Assert.Equal ("Wins: 1", TextoImpresso ("VitoriasP1"));
		// After the end screens, A returns to the menu. Start then loads a fresh game, and the P1
		// win count read back from the log must still be 1.
		Host.Wait (2);
		Host.PressKey (KeyCode.A);
		Ate (() => Application.loadedLevelName == "Menu");
		Host.Step ();
		Host.Click ("Start");
		Ate (() => Application.loadedLevelName == "Jogo");
		Host.Step (2);
		Assert.Equal ("Wins: 1", TextoImpresso ("VitoriasP1"));
	}

	static string TextoImpresso (string nome) {
		// Takes the last log line containing " text <nome>: " and returns what follows it. LINQ's
		// Last throws when no such line exists.
		string marca = " text " + nome + ": ";
		string linha = Host.Log.Last (l => l.Contains (marca));
		return linha.Substring (linha.IndexOf (marca) + marca.Length);
	}

	[Fact]
	public void MensagemIdleSomeDepoisDe4s5 () {
		GUIText nome = Jogo.textNome.GetComponent<GUIText> ();
		// Waits up to 7 s for either speaker name. The name that appears selects the expected
		// green channel (135/255 for P. Wan, 185/255 for Pih-Too) and the expected voice sound.
		Ate (() => nome.text != "", 7);
		bool radar = nome.text == "P. Wan";
		Assert.True (radar || nome.text == "Pih-Too");
		Assert.Equal (radar ? 135f / 255 : 185f / 255, nome.color.g, 3);
		Assert.True (Imprimiu (radar ? "sound FalaRadar" : "sound FalaRebelde"));
		// Counted from when the name appeared, it must still show at 4.4 s and be cleared by 4.6
		// s.
		Host.Wait (4.4f);
		Assert.NotEqual ("", nome.text);
		Host.Wait (0.2f);
		Assert.Equal ("", nome.text);
	}

	[Fact]
	public void MusicaESons () {
		AudioSource[] fontes = SoundManager.Instance.gameObject.GetComponentsInChildren<AudioSource> ();
		// Moving SoundManagerListener must carry the SoundManager's AudioListener to the same
		// position within one step.
		SoundManagerListener.Instance.transform.position = new Vector3 (1, 2, -10);
		Host.Step ();
		Assert.Equal (SoundManagerListener.Instance.transform.position, SoundManager.Instance.gameObject.GetComponentsInChildren<AudioListener> ()[0].transform.position);
		// After 1.1 s exactly one source has a clip: the game music, at volume 0.8. No other
		// source may be playing.
		Host.Wait (1.1f);
		AudioSource musica = fontes.Single (f => f.clip != null);
		Assert.Equal ("Musica Jogo", musica.clip.name);
		Assert.Equal (0.8f, musica.volume, 3);
		Assert.DoesNotContain (fontes, f => f != musica && f.isPlaying);

		// Music that is switched off must stay silent through a MusicaFundo call, and come back at
		// 0.8 when switched on.
		SoundManager.MusicaFundoDesligar ();
		Host.Wait (1.1f);
		SoundManager.MusicaFundo ();
		Host.Wait (1.1f);
		Assert.All (fontes, f => Assert.False (f.isPlaying));
		SoundManager.MusicaFundoLigar ();
		Host.Wait (1.1f);
		Assert.Equal (0.8f, fontes.Single (f => f.isPlaying).volume, 3);

		int inicio = Host.Log.Count;
		// With SFX off, Som and Botao must add no log line at all. After LigarSFX both must log
		// their sounds.
		SoundManager.DesligarSFX ();
		SoundManager.Som (Jogo.hitCerteiro);
		SoundManager.Botao ();
		Assert.Equal (inicio, Host.Log.Count);
		SoundManager.LigarSFX ();
		SoundManager.Som (Jogo.hitCerteiro);
		SoundManager.Botao ();
		Assert.True (Imprimiu ("sound HitCerteiro", inicio) && Imprimiu ("sound Botao", inicio));

		// A 5 s transition is set before leaving and re-entering the game. fontes was gathered
		// before both scene loads, so the final check expects the same SoundManager sources to
		// still be in use.
		SoundManager.Instance.musicasDeFundo.tempoTransicao = 5;
		Host.PressKey (KeyCode.Escape);
		Ate (() => Application.loadedLevelName == "Menu");
		Host.Wait (0.5f);
		Host.Click ("Start");
		Ate (() => Application.loadedLevelName == "Jogo");
		Host.Wait (5.1f);
		Assert.Equal ("Musica Jogo", fontes.Single (f => f.isPlaying).clip.name);

		// A second SoundManager object is created, and the next step must log no line containing "
		// error ".
		new GameObject ("SoundManager").AddComponent<SoundManager> ();
		Host.Step ();
		Assert.DoesNotContain (Host.Log, linha => linha.Contains (" error "));
	}

	[Fact]
	public void ComponentesPequenos () {
		Assert.Equal (40, Jogo.textMsg.GetComponent<GUIText> ().fontSize);

		GameObject fundo = new GameObject ("Fundo");
		fundo.AddComponent<GUITexture> ().texture = new Texture2D (1024, 768);
		GUITextureTelaInteira telaInteira = fundo.AddComponent<GUITextureTelaInteira> ();
		telaInteira.updatePosition = telaInteira.retainProportion = true;
		Host.Step ();
		// The 1024×768 texture is 4:3, so a 900-high box is 1200 wide. The expected x of 200
		// centres it in a 1600-wide screen.
		Assert.Equal (new Rect (200, 0, 1200, 900), fundo.GetComponent<GUITexture> ().pixelInset);

		Transform nave = PlayerRadarNave.Instance.naveReal.transform;
		LaserSegueNaveFixo linha = new GameObject ("Linha").AddComponent<LaserSegueNaveFixo> ();
		linha.objSeguir = nave.gameObject;
		linha.mira = PlayerRadar.Instance.mira;
		Mira.position = nave.position + new Vector3 (2, 2, 0);
		Host.Step ();
		// One step after the crosshair moves, both the laser shot and the new line object must sit
		// on the ship.
		Assert.True (Vector3.Distance (nave.position, PlayerRadar.Instance.tiroLaser.transform.position) < 0.05f);
		Assert.True (Vector3.Distance (nave.position, linha.transform.position) < 0.05f);
		// The line's y scale is its length times 6.25, and its z rotation is the angle of the
		// crosshair direction minus 90°. Only z and w are compared, since a rotation about z alone
		// leaves x and y at zero.
		Assert.Equal (Vector3.Distance (linha.transform.position, Mira.position) * 6.25f, linha.transform.localScale.y, 3);
		Vector3 diferenca = Mira.position - linha.transform.position;
		Quaternion esperado = Quaternion.Euler (new Vector3 (0, 0, Mathf.Atan2 (diferenca.y, diferenca.x) * Mathf.Rad2Deg - 90));
		Assert.Equal (esperado.z, linha.transform.rotation.z, 3);
		Assert.Equal (esperado.w, linha.transform.rotation.w, 3);

		GameObject miss = Jogo.animHitMiss[0].gameObject;
		miss.SetActive (true);
		// The miss animation, switched on by hand, must still be active at 1.6 s and switch itself
		// off by 1.8 s.
		Host.Wait (1.6f);
		Assert.True (miss.activeSelf);
		Host.Wait (0.2f);
		Assert.False (miss.activeSelf);

		Jogo.explosaoFinal.SetActive (true);
		// Activating explosaoFinal must log its Atirou animation on the next step.
		Host.Step ();
		Assert.True (Imprimiu ("anim ExplosaoFinal Atirou"));
	}
}
