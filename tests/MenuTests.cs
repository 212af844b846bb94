/*
 * Title, menu, credits and loading tests. Each one starts from the title scene and reads the scene
 * name, Host.Quit, the GUI lines in Host.Log or LoadingScreen.cenaPronta. Each expected change is
 * bracketed between a wait that is too short and one that is long enough.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Cenario {

	[Fact]
	public void TituloPassaComTeclaDepoisDoFade () {
		Host.LoadFirstScene ("Inicio");
		Host.PressKey (KeyCode.A);
		// Any key plays Iniciar at once, but the scene must still be Inicio at 0.9 s and Menu by
		// 1.1 s.
		Assert.True (Imprimiu ("sound Iniciar"));
		Host.Wait (0.9f);
		Assert.Equal ("Inicio", Application.loadedLevelName);
		Host.Wait (0.2f);
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TituloSaiComEscape () {
		Host.LoadFirstScene ("Inicio");
		Host.PressKey (KeyCode.Escape);
		// Escape on the title asks the host to quit without loading another scene.
		Assert.True (Host.Quit);
		Assert.Equal ("Inicio", Application.loadedLevelName);
	}

	[Fact]
	public void TituloPassaSozinhoDepoisDeDelayAuto () {
		Host.LoadFirstScene ("Inicio");
		// With no input the title must hold for 7.9 s and move on within 1.2 s after that.
		Host.Wait (7.9f);
		Assert.Equal ("Inicio", Application.loadedLevelName);
		Ate (() => Application.loadedLevelName == "Menu", 1.2f);
	}

	[Fact]
	public void CreditsComFadeEVoltar () {
		IrParaMenu ();
		Assert.EndsWith ("gui: [Start] [Credits]", UltimaGui ());
		Host.Click ("Credits");
		Host.Wait (0.2f);
		// 0.2 s after Credits the menu buttons are still shown. By 0.4 s the credits text and a
		// Voltar button replace them, and Voltar brings the buttons back within 0.4 s.
		Assert.EndsWith ("gui: [Start] [Credits]", UltimaGui ());
		Host.Wait (0.2f);
		Assert.Contains ("\"Radar - a game for two players", UltimaGui ());
		Assert.EndsWith ("[Voltar]", UltimaGui ());
		Host.Wait (0.5f);
		Host.Click ("Voltar");
		Host.Wait (0.4f);
		Assert.EndsWith ("gui: [Start] [Credits]", UltimaGui ());
	}

	[Fact]
	public void StartCarregaJogoEEscapeVolta () {
		IrParaMenu ();
		Host.Click ("Start");
		Assert.False (LoadingScreen.cenaPronta);
		Ate (() => Application.loadedLevelName == "Jogo");
		// cenaPronta stays false for at least 0.9 s after Jogo becomes the loaded scene, and turns
		// true by 1.1 s.
		Host.Wait (0.9f);
		Assert.False (LoadingScreen.cenaPronta);
		Host.Wait (0.2f);
		Assert.True (LoadingScreen.cenaPronta);
		Host.PressKey (KeyCode.Escape);
		Ate (() => Application.loadedLevelName == "Menu");
	}

	[Fact]
	public void AndroidPassaPelaCenaVazia () {
		Host.SetPlatform (RuntimePlatform.Android);
		IrParaMenu ();
		Host.Click ("Start");
		Ate (() => Application.loadedLevelName == "Vazia");
		Ate (() => Application.loadedLevelName == "Jogo");
		Assert.False (LoadingScreen.cenaPronta);
		Ate (() => LoadingScreen.cenaPronta, 1.5f);
		Assert.Equal ("Jogo", Application.loadedLevelName);
		// On Android the game goes through the Vazia scene first, yet Jogo must be logged as
		// loaded exactly once.
		Assert.Single (Host.Log, linha => linha.EndsWith (" scene Jogo"));
	}
}
