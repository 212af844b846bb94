/*
 * Starts the game as the Unity player would: registers the scenes, sets the platform from the
 * optional first argument (a RuntimePlatform name), loads Inicio and runs the input script read
 * from standard input until the input ends or the game quits.
 */
using System;
using UnityEngine;

Cenas.Registrar ();
if (args.Length > 0) {
	Host.SetPlatform (Enum.Parse<RuntimePlatform> (args[0]));
}
Host.LoadFirstScene ("Inicio");
Host.RunScript (Console.In);
