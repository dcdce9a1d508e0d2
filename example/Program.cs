// Arranca el juego y lee las ordenes, una por linea, hasta "quit".
using System;
using UnityEngine;

Juego.Iniciar();
string linea;
// Reading stops at end of input, at "quit", or once Application.Quit sets Engine.quit.
while (!Engine.quit && (linea = Console.ReadLine()) != null && linea != "quit")
	Juego.Ejecutar(linea);
