/*
 * Tests for the loading screen and main menu. Each test builds on Prueba and usually calls Menu,
 * which runs 103 frames to reach the intro scene; it then sends click, key, place and frames
 * commands and reads script fields and stub state. Menu buttons are pressed by clicking Menu with
 * a method name. Jugar opens the playing scene to show that a menu choice carries into the match.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuPruebas : Prueba {

	[Fact]
	public void LaCargaAbreLaIntroTrasDosSegundos() {
		// At 0.02 seconds a frame, 99 frames are just under two seconds, so the loading scene
		// (index 0) is still shown.
		Ordenes("frames 99");
		Assert.Equal(0, Application.loadedLevel);
		Menu();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Match Length: 10 points", Script<Text>("MatchLength").text);
		// The sound canvas is still found after the intro loads, so Engine.Load kept it.
		Assert.NotNull(GameObject.Find("CanvasSonido"));
	}

	[Fact]
	public void ElMenuEmpiezaConSusTextosYPanelesOcultos() {
		MainMenu menu = Menu();
		Assert.Equal("Game Mode: vsAI", menu.gameModeText.text);
		Assert.Equal("Difficulty: Easy", menu.dificultadText.text);
		Assert.False(menu.TablaRecords.activeSelf || menu.FondoAlpha.activeSelf || menu.scrollCredits.activeSelf);
		Assert.NotNull(GameObject.Find("BotonSonido"));
	}

	[Fact]
	public void EnSingleElMenuEscondeSusBotonesAlEmpezar() {
		GlobalVariables.modo = GlobalVariables.gameMode.Single;
		MainMenu menu = Menu();
		Assert.False(menu.bestOfButton.activeSelf || menu.diffButton.activeSelf);
	}

	[Fact]
	public void LaLongitudDelPartidoDaLaVueltaYTerminaElPartido() {
		MainMenu menu = Menu();
		// Starting from the default of 10, four clicks give 15, 5, 10 and 15.
		foreach (int puntos in new[] { 15, 5, 10, 15 }) {
			Ordenes("click Menu changeMatchLength");
			Assert.Equal("Match Length: " + puntos + " points", menu.bestOf.text);
		}
		GameController gc = Jugar();
		// With the length at 15, P1 at 14 plus the point from a ball on SueloP2 reaches 15 and
		// ends the match.
		GlobalVariables.puntuacionP1 = 14;
		Ordenes("hit Pelota SueloP2");
		Assert.True(gc.endMenu.activeSelf);
	}

	[Fact]
	public void LaDificultadDaLaVuelta() {
		MainMenu menu = Menu();
		foreach (string nivel in new[] { "Normal", "Hard", "Easy" }) {
			Ordenes("click Menu changeDiff");
			Assert.Equal("Difficulty: " + nivel, menu.dificultadText.text);
		}
	}

	[Theory]
	[InlineData(0, 2f)]
	[InlineData(1, 3.2f)]
	[InlineData(2, 4f)]
	public void LaDificultadFijaLaVelocidadDeLaIA(int cambios, float velocidad) {
		Menu();
		for (int i = 0; i < cambios; i++)
			Ordenes("click Menu changeDiff");
		Jugar();
		Assert.Equal(velocidad, Script<IAControllerV3>("Player2").maxSpeed);
	}

	[Fact]
	public void ElModoDeJuegoDaLaVueltaYEscondeLosBotones() {
		MainMenu menu = Menu();
		Ordenes("click Menu changeGameMode");
		Assert.Equal("Game Mode: Single", menu.gameModeText.text);
		Assert.False(menu.bestOfButton.activeSelf || menu.diffButton.activeSelf);
		Ordenes("click Menu changeGameMode");
		Assert.Equal("Game Mode: vsAI", menu.gameModeText.text);
		Assert.True(menu.bestOfButton.activeSelf && menu.diffButton.activeSelf);
	}

	[Fact]
	public void LaTablaDeRecordsSeMuestraYSeOculta() {
		MainMenu menu = Menu();
		Ordenes("click Menu ShowRecords");
		Assert.True(menu.TablaRecords.activeSelf && menu.FondoAlpha.activeSelf);
		// With no saved preferences, every records list is empty.
		Assert.Equal("", menu.listadoPosicion.text + menu.listadoNames.text + menu.listadoPoints.text);
		Ordenes("click Menu ShowRecords");
		Assert.False(menu.TablaRecords.activeSelf || menu.FondoAlpha.activeSelf);
	}

	[Fact]
	public void LosCreditosSeAbrenSeCierranYVuelvenAlMenu() {
		MainMenu menu = Menu();
		Ordenes("click Menu showCredits");
		Assert.True(menu.scrollCredits.activeSelf);
		Ordenes("click Menu exitCredits");
		Assert.False(menu.scrollCredits.activeSelf);
		// After returning from the credits the index is still 1, but Menu holds a new MainMenu, so
		// the intro was rebuilt.
		Ordenes("click Menu showCredits", "click Creditos showMainScreen", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(menu, Script<MainMenu>("Menu"));
	}

	[Fact]
	public void LosEnlacesAbrenLasPaginasDelEstudio() {
		Menu();
		Ordenes("click Menu openFacebook", "click Menu openTwitter");
		// The stub OpenURL only prints, so the test reads the captured console.
		Assert.Contains("OpenURL: https://www.facebook.com/examplestudio/", salida.ToString());
		Assert.Contains("OpenURL: https://twitter.com/examplestudio", salida.ToString());
	}

	[Fact]
	public void EscapeCierraElJuego() {
		Menu();
		Ordenes("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ElBotonDeMusicaPausaYReanuda() {
		Menu();
		AudioSource musica = Script<AudioSource>("BotonSonido");
		Image imagen = Script<Image>("BotonSonido");
		// MUSIC_ON is missing, which GetInt reads as 0, so the music starts paused with the off
		// sprite.
		Assert.False(musica.isPlaying);
		Assert.Equal("off", imagen.sprite.name);
		Ordenes("click BotonSonido clickSoundButton");
		Assert.True(musica.isPlaying);
		Assert.Equal("on", imagen.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC_ON"));
		Ordenes("click BotonSonido clickSoundButton");
		Assert.False(musica.isPlaying);
		Assert.Equal("off", imagen.sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_ON"));
	}

	[Fact]
	public void ConLaMusicaActivadaSuenaAlEmpezar() {
		PlayerPrefs.SetInt("MUSIC_ON", 1);
		Menu();
		Assert.True(Script<AudioSource>("BotonSonido").isPlaying);
		Assert.Equal("on", Script<Image>("BotonSonido").sprite.name);
	}

	[Theory]
	[InlineData("Nube", 1f)]
	[InlineData("NubePeque", 2f)]
	public void LasNubesAvanzanVuelvenYNoSeDuplican(string nombre, float velocidad) {
		Menu();
		GameObject nube = GameObject.Find(nombre);
		float x = nube.transform.position.x;
		Ordenes("frames 10");
		// Ten frames move the cloud by 10 × speed × 0.02: 0.2 for Nube and 0.4 for NubePeque,
		// compared to three decimals.
		Assert.Equal(x + 10 * velocidad * Time.deltaTime, nube.transform.position.x, 3);
		// Placing the cloud at 13.99 and running the frame that follows leaves it at a negative x,
		// so it wrapped back.
		Ordenes("place " + nombre + " 13.99 3");
		Assert.True(nube.transform.position.x < 0);
		Ordenes("click Menu showCredits", "click Creditos showMainScreen", "frames 2");
		// Single also counts inactive objects, so reloading the intro keeps exactly one cloud of
		// this name, the original one.
		Assert.Same(nube, Engine.objetos.Single(o => o.name == nombre));
		Jugar();
		Assert.Same(nube, GameObject.Find(nombre));
	}
}
