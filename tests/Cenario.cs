/*
 * Base class for the xUnit game tests. Its constructor resets the shared static Host world, sends
 * Host output to TextWriter.Null and registers the scenes. Its static helpers then drive that
 * world frame by frame: they wait on conditions, walk from the title through the menu into the
 * game, search Host.Log, and pick and shoot player 2 groups. Test parallelization is turned off
 * for the assembly because every test works on the same static Host state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world with the example's scenes registered.
public abstract class Cenario {

	/// <summary>
	/// xUnit builds a new instance of the test class for each test, so this reset runs before every
	/// test.
	/// </summary>
	protected Cenario () {
		Host.Reset ();
		Host.Output = TextWriter.Null;
		Cenas.Registrar ();
	}

	/// <summary>
	/// Steps one frame at a time and stops as soon as condicao returns true, or after segundos /
	/// Time.deltaTime steps. It then asserts condicao once more, so a timeout fails the test
	/// instead of returning quietly. condicao is called at least twice even when it is already
	/// true.
	/// </summary>
	protected static void Ate (Func<bool> condicao, float segundos = 10) {
		for (int i = 0; i < segundos / Time.deltaTime && !condicao (); i++) {
			Host.Step ();
		}
		Assert.True (condicao ());
	}

	protected static void IrParaMenu () {
		Host.LoadFirstScene ("Inicio");
		Host.PressKey (KeyCode.Space);
		Ate (() => Application.loadedLevelName == "Menu");
		// One more step after the scene name changes, so callers begin one frame into the new
		// scene.
		Host.Step ();
	}

	protected static void IrParaJogo () {
		IrParaMenu ();
		Host.Click ("Start");
		Ate (() => Application.loadedLevelName == "Jogo");
		Host.Step ();
	}

	protected static bool Imprimiu (string texto, int desde = 0) {
		// Compares the text after the first space of each line and skips the first desde lines, so
		// passing Host.Log.Count taken before an action looks only at lines logged after it. A
		// line with no space is compared whole, because IndexOf gives -1 and Substring(0) keeps
		// everything.
		return Host.Log.Skip (desde).Any (linha => linha.Substring (linha.IndexOf (' ') + 1) == texto);
	}

	protected static string UltimaGui () {
		// LINQ's Last throws when no line contains " gui:", which fails the calling test.
		return Host.Log.Last (linha => linha.Contains (" gui:"));
	}

	protected static GruposDentroRadar[] GruposP2 () {
		return PlayerRebelde.Instance.gruposPossiveis.Where (g => g.playerControled).ToArray ();
	}

	// The player 2 group that Horizontal2 moves.
	protected static GruposDentroRadar Atual () {
		// Pushes Horizontal2 for exactly one frame and picks the living group whose x changed
		// most. It then asserts that this group moved exactly velMovGrupo, to three decimals. The
		// chosen group is left one step to the right.
		GruposDentroRadar[] grupos = GruposP2 ().Where (g => !g.jaMorri).ToArray ();
		float[] antes = grupos.Select (g => g.transform.position.x).ToArray ();
		Host.SetAxis ("Horizontal2", 1);
		Host.Step ();
		Host.SetAxis ("Horizontal2", 0);
		GruposDentroRadar atual = grupos.OrderByDescending (g => Mathf.Abs (g.transform.position.x - antes[Array.IndexOf (grupos, g)])).First ();
		Assert.Equal (PlayerRebelde.Instance.velMovGrupo, atual.transform.position.x - antes[Array.IndexOf (grupos, atual)], 3);
		return atual;
	}

	// Fires, and puts the target under the crosshair just before the shot lands.
	protected static void Atirar (GruposDentroRadar alvo) {
		Host.PressKey (KeyCode.Space);
		Host.Wait (0.56f);
		// The target is moved under the crosshair only after the 0.56 s wait, so the shot finds it
		// where it lands.
		alvo.transform.position = PlayerRadar.Instance.mira.transform.position;
		Host.Wait (0.1f);
	}
}
