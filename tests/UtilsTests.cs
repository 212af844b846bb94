/*
 * Tests for the Utils helpers: time formatting, scaling to the screen, rect sizing and placement
 * for textures, and the two static timers. Each test adds a Utils component and steps once. Unless
 * SetScreen changes it, the expected rects work out for a 1600×900 screen.
 */
using UnityEngine;
using Xunit;

public class UtilsTests : Cenario {

	/// <summary>
	/// Its background is set to 200×100 in the constructor, so a missing side is derived from a 2:1
	/// ratio.
	/// </summary>
	readonly GUIStyle estilo = new GUIStyle ();

	public UtilsTests () {
		new GameObject ("Utils").AddComponent<Utils> ();
		Host.Step ();
		estilo.normal.background = new Texture2D (200, 100);
	}

	[Fact]
	public void SecondsToStringCortaEFormata () {
		// 3725.4 s is 1 h 2 min 5.4 s, and 3725.6 s gives the same 05s, so fractions of a second
		// are dropped, not rounded. _00s shows only the seconds within the minute, unpadded.
		Assert.Equal ("01h 02m 05s", Utils.SecondsToString (3725.4f, SimpleTimeFormat._00h_00m_00s));
		Assert.Equal ("01h 02m 05s", Utils.SecondsToString (3725.6f, SimpleTimeFormat._00h_00m_00s));
		Assert.Equal ("5s", Utils.SecondsToString (3725.4f, SimpleTimeFormat._00s));
		Assert.Equal ("02m 05s", Utils.SecondsToString (125f, SimpleTimeFormat._00m_00s));
		// The ms formats keep two decimals: 125.25 s becomes 02m 05.25s and 135.25 s becomes 00h
		// 02m 15.25s.
		Assert.Equal ("02m 05.25s", Utils.SecondsToString (125.25f, SimpleTimeFormat._00m_00ms));
		Assert.Equal ("00m 59.75s", Utils.SecondsToString (59.75f, SimpleTimeFormat._00m_00ms));
		Assert.Equal ("00h 02m 15.25s", Utils.SecondsToString (135.25f, SimpleTimeFormat._00h_00m_00ms));
	}

	[Fact]
	public void EscalaSegueATela () {
		// The expected values are double the input at the default screen and equal to it at
		// 800×450.
		Assert.Equal (200, Utils.ScaleWidth (100));
		Assert.Equal (180, Utils.ScaleHeight (90));
		Host.SetScreen (800, 450);
		Assert.Equal (100, Utils.ScaleWidth (100));
	}

	[Fact]
	public void RectTamanhoCorretoMantemProporcao () {
		// Width 300 with height 0 gets height 150 from the 2:1 background, and height 50 gets
		// width 100. Centred, 300×150 lands at ((1600 − 300)/2, (900 − 150)/2) = (650, 375).
		// Centring only horizontally puts the 100-wide rect at x 750 and keeps y at 20.
		Assert.Equal (new Rect (10, 20, 300, 150), Utils.RectTamanhoCorreto (new Rect (10, 20, 300, 0), estilo, true));
		Assert.Equal (new Rect (10, 20, 100, 50), Utils.RectTamanhoCorreto (new Rect (10, 20, 0, 50), estilo, false));
		Assert.Equal (new Rect (650, 375, 300, 150), Utils.RectTamanhoCorreto (new Rect (10, 20, 300, 0), estilo, true, PosicoesRect.centralizadoHorizontalVertical));
		Assert.Equal (new Rect (750, 20, 100, 50), Utils.RectTamanhoCorreto (new Rect (10, 20, 0, 50), estilo.normal.background, false, PosicoesRect.centralizadoHorizontal));
	}

	[Fact]
	public void RectsDeTelaInteira () {
		Texture2D larga = new Texture2D (2000, 500), alta = new Texture2D (500, 1000);
		// Fitting without cropping, the 2000×500 image becomes 1600×400 at y 250, and the 500×1000
		// image becomes 450×900 at x 575.
		Assert.Equal (new Rect (0, 250, 1600, 400), Utils.RectTelaInteiraProporcionalSemCortar (larga));
		Assert.Equal (new Rect (575, 0, 450, 900), Utils.RectTelaInteiraProporcionalSemCortar (alta));
		// Cropping fills the screen instead: 3600×900 at x −1000, and 1600×3200 at y −1150.
		Assert.Equal (new Rect (-1000, 0, 3600, 900), Utils.RectTelaInteiraProporcionalCortando (larga));
		Assert.Equal (new Rect (0, -1150, 1600, 3200), Utils.RectTelaInteiraProporcionalCortando (alta));
		// On a 900×1600 screen the tall image fills the width, 900×1800 at y −100. The wide image
		// fills the height, 6400×1600 at x −2750.
		Host.SetScreen (900, 1600);
		Assert.Equal (new Rect (0, -100, 900, 1800), Utils.RectTelaInteiraProporcionalCortando (alta));
		Assert.Equal (new Rect (-2750, 0, 6400, 1600), Utils.RectTelaInteiraProporcionalCortando (larga));
	}

	[Fact]
	public void ImagemMelhorProporcao () {
		Texture2D[] imagens = { new Texture2D (800, 600), new Texture2D (1920, 1080), new Texture2D (500, 500) };
		// 1920×1080 is the only image with the same 16:9 ratio as the 1600×900 screen.
		Assert.Same (imagens[1], Utils.ImagemMelhorProporcaoTelaInteira (imagens, true));
	}

	[Fact]
	public void TimerCrescenteEPausa () {
		// timer1 counts up from 0 and adds nothing while paused: 1 s running, 1 s paused and 0.5 s
		// running give 1.5. Resetar returns it to 0.
		Utils.timer1.Iniciar (true, 0);
		Host.Wait (1);
		Assert.Equal (1, Utils.timer1.Tempo (), 3);
		Utils.timer1.Pausar (true);
		Host.Wait (1);
		Assert.Equal (1, Utils.timer1.Tempo (), 3);
		Utils.timer1.Pausar (false);
		Host.Wait (0.5f);
		Assert.Equal (1.5f, Utils.timer1.Tempo (), 3);
		Utils.timer1.Resetar ();
		Assert.Equal (0, Utils.timer1.Tempo ());
	}

	[Fact]
	public void TimerDecrescenteCompletaEReseta () {
		// timer2 counts down from its start value, shown as 02m 05s for 125. From 0.5 it completes
		// between 0.4 and 0.6 s and then reads 0. Resetar puts it back at 0.5, not complete.
		Utils.timer2.Iniciar (false, 125);
		Assert.Equal ("02m 05s", Utils.timer2.TempoString (SimpleTimeFormat._00m_00s));
		Utils.timer2.Iniciar (false, 0.5f);
		Host.Wait (0.4f);
		Assert.False (Utils.timer2.Completou ());
		Host.Wait (0.2f);
		Assert.True (Utils.timer2.Completou ());
		Assert.Equal (0, Utils.timer2.Tempo ());
		Utils.timer2.Iniciar (false, 0.5f);
		Assert.False (Utils.timer2.Completou ());
		Host.Wait (0.6f);
		Utils.timer2.Resetar ();
		Assert.False (Utils.timer2.Completou ());
		Assert.Equal (0.5f, Utils.timer2.Tempo ());
	}
}
