using System;
using System.IO;
using UnityEngine;
using Xunit;

//El motor guarda su estado en estaticos: las pruebas van de una en una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Cada prueba arranca el juego como al abrirlo: mundo, variables globales y preferencias nuevas.
public class Prueba {
	protected StringWriter salida = new StringWriter();

	public Prueba() {
		// Reset the engine first, then the globals, so no state from the previous test reaches
		// Iniciar.
		Engine.Reset();
		GlobalVariables.puntuacionP1 = 0;
		GlobalVariables.puntuacionP2 = 0;
		GlobalVariables.puntuacionSingle = 0;
		GlobalVariables.modo = GlobalVariables.gameMode.vsAI;
		GlobalVariables.dificultad = GlobalVariables.difficulty.Easy;
		GlobalVariables.bestOf = 10;
		// Redirect before Juego.Iniciar so startup output also lands in salida.
		Console.SetOut(salida);
		Juego.Iniciar();
	}

	protected void Ordenes(params string[] ordenes) {
		foreach (string orden in ordenes)
			Juego.Ejecutar(orden);
	}

	protected static T Script<T>(string objeto) where T : Component {
		// If no object has that name, Find yields null and this throws instead of returning null.
		return GameObject.Find(objeto).GetComponent<T>();
	}

	//Pasa la pantalla de carga hasta el menu principal.
	protected MainMenu Menu() {
		Ordenes("frames 103");
		return Script<MainMenu>("Menu");
	}

	//Abre la partida precargada desde el menu.
	protected GameController Jugar() {
		Ordenes("click Menu ActivateScene", "frames 1");
		return Script<GameController>("Pelota");
	}
}
