/*
 * Tests for the playing scene. Each test reaches the menu, opens the match with Jugar, then drives
 * the ball and players with hit, place, trigger, key and click commands. It checks the score text,
 * the global scores, animation panels and bodies. A ground hit scores: SueloP1 gives Player2 the
 * point, and SueloP2 gives Player1 the point. After a scored point the scene is rebuilt within 100
 * frames, so tests look GameController up again on the ball. Player and AI checks read velocities
 * the scripts set, since the stub body never integrates them.
 */
using UnityEngine;
using Xunit;

public class PartidaPruebas : Prueba {

	static Rigidbody2D Cuerpo(string objeto) {
		return Script<Rigidbody2D>(objeto);
	}

	[Fact]
	public void LaPartidaEmpiezaACeroSinAnimaciones() {
		Menu();
		GameController gc = Jugar();
		Assert.Equal(2, Application.loadedLevel);
		// In vsAI the text is "P1 - P2".
		Assert.Equal("0 - 0", gc.marcador.text);
		Assert.False(gc.AnimacionPunto.activeSelf || gc.AnimacionFalta.activeSelf);
	}

	[Fact]
	public void CadaSueloDaElPuntoAlOtroYLaPartidaSeReinicia() {
		Menu();
		GameController gc = Jugar();
		// The ball on Player1's ground gives Player2 the point, shows the point animation and
		// blows the whistle.
		Ordenes("hit Pelota SueloP1");
		Assert.Equal("0 - 1", gc.marcador.text);
		Assert.True(gc.AnimacionPunto.activeSelf && gc.sonidoSilvato.isPlaying);
		// The new controller shows "0 - 1" again, so the score lives in GlobalVariables across the
		// rebuild.
		Ordenes("frames 100");
		GameController nuevo = Script<GameController>("Pelota");
		Assert.NotSame(gc, nuevo);
		Assert.Equal("0 - 1", nuevo.marcador.text);
		Ordenes("hit Pelota SueloP2");
		Assert.Equal("1 - 1", nuevo.marcador.text);
		Assert.False(nuevo.endMenu.activeSelf);
	}

	[Fact]
	public void SinJuegoLasColisionesNoCambianNada() {
		Menu();
		GameController gc = Jugar();
		// Once a point is scored, play stops: a second ground hit and a player touch change
		// neither P1's single point nor the touch count.
		Ordenes("hit Pelota SueloP2", "hit Pelota SueloP2", "hit Pelota Player1");
		Assert.Equal(1, GlobalVariables.puntuacionP1);
		Assert.Equal(0, gc.hitBySamePlayer);
	}

	[Fact]
	public void ElCuartoToqueSeguidoEsFaltaYElTerceroNo() {
		Menu();
		GameController gc = Jugar();
		// Three touches in a row by one player keep play going; the fourth is a fault that gives
		// the other side the point.
		Ordenes("hit Pelota Player1", "hit Pelota Player1", "hit Pelota Player1");
		Assert.True(gc.playing);
		Ordenes("hit Pelota Player1");
		Assert.Equal("0 - 1", gc.marcador.text);
		Assert.True(gc.AnimacionFalta.activeSelf);
		// After the rebuild, Player2 commits the same fault, and the new controller counts touches
		// from zero.
		Ordenes("frames 100", "hit Pelota Player2", "hit Pelota Player2", "hit Pelota Player2", "hit Pelota Player2");
		Assert.Equal("1 - 1", Script<GameController>("Pelota").marcador.text);
	}

	[Fact]
	public void LaPartidaSigueBajoLaLongitudYTerminaEnElla() {
		Menu();
		GameController gc = Jugar();
		// With the default length of 10, P2 goes from 8 to 9 without ending the match; the next
		// point reaches 10 and ends it.
		GlobalVariables.puntuacionP2 = 8;
		Ordenes("hit Pelota SueloP1");
		Assert.False(gc.endMenu.activeSelf);
		Ordenes("frames 100");
		gc = Script<GameController>("Pelota");
		Ordenes("hit Pelota SueloP1");
		Assert.True(gc.endMenu.activeSelf && gc.fondoAlpha.activeSelf);
		Assert.False(gc.sendScoreBlock.activeSelf);
		Ordenes("frames 100");
		// A finished match does not rebuild the scene, so the same controller remains.
		Assert.Same(gc, Script<GameController>("Pelota"));
	}

	[Fact]
	public void EnSingleCadaToqueDeOtroJugadorEsUnPuntoYElSueloAcaba() {
		Menu();
		Ordenes("click Menu changeGameMode");
		GameController gc = Jugar();
		Assert.Equal("Points: 0", gc.marcador.text);
		// Two touches by Player1 give one point and Player2's touch a second; a ground hit then
		// ends the game.
		Ordenes("hit Pelota Player1", "hit Pelota Player1");
		Assert.Equal("Points: 1", gc.marcador.text);
		Ordenes("hit Pelota Player2");
		Assert.Equal("Points: 2", gc.marcador.text);
		Assert.False(gc.endMenu.activeSelf);
		Ordenes("hit Pelota SueloP2");
		Assert.True(gc.endMenu.activeSelf && gc.fondoAlpha.activeSelf);
		Assert.False(gc.playing);
	}

	[Fact]
	public void EnSingleElCuartoToqueSeguidoAcaba() {
		Menu();
		Ordenes("click Menu changeGameMode");
		GameController gc = Jugar();
		Ordenes("hit Pelota Player1", "hit Pelota Player1", "hit Pelota Player1");
		Assert.False(gc.endMenu.activeSelf);
		Ordenes("hit Pelota Player1");
		Assert.True(gc.endMenu.activeSelf && gc.AnimacionFalta.activeSelf && gc.sonidoSilvato.isPlaying);
		// The fourth touch in a row ends a Single game, and the point already earned is kept.
		Assert.Equal("Points: 1", gc.marcador.text);
	}

	[Fact]
	public void LaVelocidadDeLaPelotaNoPasaDe14() {
		Menu();
		Jugar();
		// Each axis is clamped to ±14: (20, -20) becomes (14, -14), and (5, -5) is left alone.
		Ordenes("place Pelota 0 0 20 -20");
		Assert.Equal(new Vector2(14, -14), Cuerpo("Pelota").velocity);
		Ordenes("place Pelota 0 0 -20 20");
		Assert.Equal(new Vector2(-14, 14), Cuerpo("Pelota").velocity);
		Ordenes("place Pelota 0 0 5 -5");
		Assert.Equal(new Vector2(5, -5), Cuerpo("Pelota").velocity);
	}

	[Fact]
	public void LosBordesSeAjustanALaCamara() {
		Menu();
		Jugar();
		Vector3 izquierdo = GameObject.Find("LimiteIzquierdo").transform.position;
		Vector3 derecho = GameObject.Find("LimiteDerecho").transform.position;
		// The left limit sits at -80/9 ≈ -8.889, the camera half width, and the right at 80/9 +
		// 0.5 ≈ 9.389.
		Assert.Equal(-80f / 9, izquierdo.x, 3);
		Assert.Equal(80f / 9 + 0.5f, derecho.x, 3);
		Assert.True(izquierdo.y == 2 && derecho.y == 2);
	}

	[Fact]
	public void ElJugadorSeMueveSaltaYSePara() {
		Menu();
		Jugar();
		Animator animador = Script<Animator>("Player1");
		// Each key command holds D for one frame, giving speed 8 and the walking flag. The two
		// empty frames that follow stop the player.
		Ordenes("key D", "key D");
		Assert.Equal(8, Cuerpo("Player1").velocity.x, 3);
		Assert.Contains("animWalking", animador.flags);
		Ordenes("frames 2");
		Assert.Equal(0, Cuerpo("Player1").velocity.x);
		Assert.DoesNotContain("animWalking", animador.flags);
		Ordenes("click Player1 moveLeft");
		Assert.Equal(-8, Cuerpo("Player1").velocity.x, 3);
		Ordenes("click Player1 stop");
		Assert.Equal(0, Cuerpo("Player1").velocity.x);
		Assert.DoesNotContain("animWalking", animador.flags);
		// Space held for one frame counts as a Jump press, giving vertical speed 10 and the jump
		// flag.
		Ordenes("key Space", "frames 1");
		Assert.Equal(10, Cuerpo("Player1").velocity.y, 3);
		Assert.Contains("animJump", animador.flags);
	}

	[Fact]
	public void ElJugadorNoSaltaEnElAire() {
		Menu();
		Jugar();
		// The player is placed at y -1, above its start at -3, with upward speed 5; Jump leaves
		// that speed unchanged and sets no jump flag.
		Ordenes("place Player1 -5 -1 0 5", "click Player1 Jump", "frames 1");
		Assert.Equal(5, Cuerpo("Player1").velocity.y);
		Assert.DoesNotContain("animJump", Script<Animator>("Player1").flags);
	}

	[Fact]
	public void LaIAVaHaciaLaPelotaEnSuCampoYSalta() {
		Menu();
		Jugar();
		Assert.Null(Script<PlayerController>("Player2"));
		// The ball on the AI's side moves the AI toward it in one frame, from 5 to 4.962.
		Ordenes("place Pelota 3 2 1 0", "frames 1");
		Assert.Equal(4.962, GameObject.Find("Player2").transform.position.x, 3);
		Assert.Contains("animWalking", Script<Animator>("Player2").flags);
		Ordenes("trigger Player2 Pelota", "frames 1");
		// Touching the ball makes the AI jump, with velocity (-3, 10).
		Assert.Equal(-3, Cuerpo("Player2").velocity.x, 3);
		Assert.Equal(10, Cuerpo("Player2").velocity.y, 3);
	}

	[Fact]
	public void LaIANoPasaDeSuPasoYEsperaEnElCentro() {
		Menu();
		Jugar();
		// With the ball on Player1's side, the AI moves left by a bounded step in one frame: from
		// 10 to 9.8, and from 7 to 6.88.
		Ordenes("place Pelota -0.4 2", "place Player2 10 -3");
		Assert.Equal(9.8, GameObject.Find("Player2").transform.position.x, 3);
		Ordenes("place Pelota -3 2", "place Player2 7 -3");
		Assert.Equal(6.88, GameObject.Find("Player2").transform.position.x, 3);
		// With the ball on the other side, touching it does not make the AI jump.
		Ordenes("trigger Player2 Pelota", "frames 2");
		Assert.Equal(0, Cuerpo("Player2").velocity.y);
	}

	[Fact]
	public void LaIASeParaAlAcabarLaJugada() {
		Menu();
		Jugar();
		// After a point the AI stays at 5 even with the ball on its side.
		Ordenes("hit Pelota SueloP1", "place Pelota 3 2", "frames 2");
		Assert.Equal(5, GameObject.Find("Player2").transform.position.x);
	}

	[Fact]
	public void EnSingleElJugador2SigueLasTeclas() {
		Menu();
		Ordenes("click Menu changeGameMode");
		Jugar();
		// In Single there is no AI, and Player2 follows the keyboard, so D gives it speed 8.
		Assert.Null(Script<IAControllerV3>("Player2"));
		Ordenes("key D", "frames 1");
		Assert.Equal(8, Cuerpo("Player2").velocity.x, 3);
	}
}
