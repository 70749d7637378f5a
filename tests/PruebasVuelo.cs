/*
 * Drives the flight scene VueloAndroid through Partida and checks the round: spawning, holding and
 * launching the plane, timer and warning, HUD buttons, tilt and axis steering, landing and
 * survivor pickup, saved rescues, explosions, pause, results and cameras. Tests mix console
 * commands (wait, tilt, axis, hold, click, show) with direct reads of components found through
 * Host.Buscar and Partida.Objeto. The shared sequences in Partida set the plane down beside area
 * A. Values are checked as ranges where stepping in frames of 1/30 s leaves them inexact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasVuelo
{
	/// <summary>
	/// Looked up on each call rather than kept, since loading a level replaces the scene's objects.
	/// </summary>
	private static NavegadorAvion Navegador() { return Host.Buscar<NavegadorAvion>(); }

	[Fact]
	public void F1_RoundSpawnsHoldsThePlaneLaunchesWarnsOnceAndTimesOut()
	{
		Partida p = new Partida("VueloAndroid");
		Assert.Contains("text: Suvivors: 0/8\n", p.Jugar("show"));
		Assert.Equal(8, Host.ObjetosActivos.Count(o => o.name.StartsWith("Sobreviviente")));
		Vector3 inicio = Partida.Objeto("Avion").transform.position;
		// For 1.8 s the plane is held in place in silence; the engine sound by 2.2 s marks the
		// launch.
		Assert.Equal("", p.Jugar("wait 1.8"));
		Assert.Equal(inicio, Partida.Objeto("Avion").transform.position);
		Assert.Equal("sound: motor\n", p.Jugar("wait 0.4"));
		// Half a second later the clock reads 00:59.
		Assert.Contains("text: Time Left: 00:59\n", p.Jugar("wait 0.5", "show"));
		// Across the rest of the round the warning sounds exactly once, and Game Over is not yet
		// drawn.
		string ronda = p.Jugar("wait 59.2");
		Assert.Equal(1, Partida.Contar(ronda, "sound: advertencia"));
		Assert.DoesNotContain("estiloGameOver", p.Pantalla());
		// Game Over comes with a select sound, and after it the plane no longer moves.
		Assert.Equal("sound: seleccion\n", p.Jugar("wait 4.5", "wait 2"));
		Assert.Contains("estiloGameOver", p.Pantalla());
		Vector3 parado = Partida.Objeto("Avion").transform.position;
		p.Jugar("wait 1");
		Assert.Equal(parado, Partida.Objeto("Avion").transform.position);
	}

	[Fact]
	public void F2_HudSpeedButtonsLevelViewAndPause()
	{
		Partida p = new Partida("VueloAndroid");
		NavegadorAvion nav = Navegador();
		// Cruise is about 19 to 20; half a second of Accelerate passes 100, and five seconds of
		// Brake in the air bottom out between 5 and 10, not 0, before the plane returns to cruise.
		p.Jugar("wait 4");
		Assert.InRange(nav.velocidadActual, 19, 20);
		p.Jugar("hold estiloBotonAcelerar 0.5");
		Assert.True(nav.velocidadActual > 100);
		p.Jugar("hold estiloBotonFrenar 5");
		Assert.InRange(nav.velocidadActual, 5, 10);
		p.Jugar("wait 3");
		Assert.InRange(nav.velocidadActual, 19, 20);

		// The forward tilt is still applied after Level is tapped, yet the heading's angles stay
		// the same for the next second.
		p.Jugar("tilt 0 0.3 -0.95", "wait 0.5", "click estiloBotonNivelador");
		Vector3 rumbo = nav.direccionAvance.eulerAngles;
		p.Jugar("wait 1");
		Assert.Equal(rumbo, nav.direccionAvance.eulerAngles);

		// One tap of View moves to the second camera: only it has both camera and listener
		// enabled, and it sits at the navigator's position.
		p.Jugar("click estiloBotonVista");
		Camera[] camaras = Host.Buscar<ControladorDeJuego>().camaras;
		Assert.Equal(new[] { false, true, false }, camaras.Select(c => c.enabled && c.GetComponent<AudioListener>().enabled));
		Assert.Equal("CamaraEnSitio", camaras[1].name);
		Assert.Equal(nav.transform.position, camaras[1].transform.position);

		p.Jugar("click estiloBotonPausa", "wait 0.1");
		Assert.Contains("estiloBotonDespausar", p.Pantalla());
	}

	[Fact]
	public void F3_TiltTurnsAxesPitchAndRollThenTheWingsLevel()
	{
		Partida p = new Partida("VueloAndroid");
		// The navigator's transform is what this test calls the camera; the plane's pose is read
		// against it.
		Transform camara = Navegador().transform, avion = Partida.Objeto("Avion").transform;
		// A sideways tilt of 0.1 turns it 5 to 15 degrees in a second and banks the plane by 3 to
		// 60 degrees, the plane staying 3 to 7 ahead and 5 to 7 below.
		p.Jugar("wait 2.5", "tilt 0.1 0 -1", "wait 1");
		Assert.InRange(camara.localEulerAngles.y, 5, 15);
		Assert.InRange(avion.rotation.eulerAngles.z, 300, 357);
		Vector3 enCamara = camara.InverseTransformPoint(avion.position);
		Assert.InRange(enCamara.z, 3, 7);
		Assert.InRange(enCamara.y, -7, -5);
		float altura = camara.position.y;
		// Vertical -1 gives a pitch between 345 and 358 degrees, that is 2 to 15 degrees nose up,
		// and the navigator climbs.
		p.Jugar("tilt 0 0 -1", "axis Vertical -1", "wait 1");
		Assert.InRange(camara.localEulerAngles.x, 345, 358);
		Assert.True(camara.position.y > altura);
		// Rolling for 1.5 s reaches 5 to 20 degrees; with the axis released, 4 s bring the wings
		// back within 3 degrees of level on either side of 0.
		p.Jugar("axis Vertical 0", "axis MovimientoRoll 1", "wait 1.5");
		Assert.InRange(camara.localEulerAngles.z, 340, 355);
		p.Jugar("axis MovimientoRoll 0", "wait 4");
		Assert.True(camara.localEulerAngles.z > 357 || camara.localEulerAngles.z < 3);
	}

	[Fact]
	public void F4_LandBrakeToAStopAndTheNearAreasSurvivorsRunAboard()
	{
		Partida p = new Partida("VueloAndroid");
		// Area A stays disabled until the plane lands near it.
		AreaSobrevivientes areaA = Partida.Objeto("AreaA").GetComponent<AreaSobrevivientes>();
		Assert.False(areaA.enabled);
		p.Jugar("wait 2", "axis Vertical 0.5", "wait 1", "axis Vertical 0", "wait 1.5");
		Assert.True(areaA.enabled);
		// Area B's own survivors stand in its zone, but only the plane's layer activates it.
		Assert.False(Partida.Objeto("AreaB").GetComponent<AreaSobrevivientes>().enabled);
		// On the ground the plane rides at a height of about 1.
		Assert.True(Navegador().enPiso);
		Assert.InRange(Partida.Objeto("Avion").transform.position.y, 0.9f, 1.1f);
		// Two seconds of braking already set a survivor running; after four seconds in all three
		// are aboard, area A's arrow is gone and area B's remains.
		string dicho = p.Jugar("hold estiloBotonFrenar 2");
		Assert.Contains(Host.ObjetosActivos, o => o.GetComponent<Animation>() != null && o.GetComponent<Animation>().reproduciendo == "correr");
		dicho += p.Jugar("hold estiloBotonFrenar 2", "show");
		Assert.Equal(3, Partida.Contar(dicho, "sound: sobreviviente"));
		Assert.Contains("text: Suvivors: 3/8\n", dicho);
		Assert.Null(Partida.Objeto("FlechaAreaA"));
		Assert.NotNull(Partida.Objeto("FlechaAreaB"));
	}

	[Fact]
	public void F4_TakingOffAgainStopsTheSurvivorsStillOnTheirWay()
	{
		Partida p = new Partida("VueloAndroid");
		// Letting go of Brake at 1.6 s lets the plane speed up again with only one or two aboard;
		// the count then stays put.
		p.Jugar(Partida.despegarConAlgunosRecogidos);
		ControladorDeJuego juego = Host.Buscar<ControladorDeJuego>();
		int recogidos = juego.sobrevivientesRecogidos;
		Assert.InRange(recogidos, 1, 2);
		Assert.True(Navegador().velocidadActual > 5);
		p.Jugar("wait 3");
		Assert.Equal(recogidos, juego.sobrevivientesRecogidos);
	}

	[Fact]
	public void F4_ResettingAnAreaMidRoundCountsItsCollectedOnceAndForgetsItsOldSurvivors()
	{
		Partida p = new Partida("VueloAndroid");
		p.Jugar(Partida.despegarConAlgunosRecogidos);
		ControladorDeJuego juego = Host.Buscar<ControladorDeJuego>();
		int recogidos = juego.sobrevivientesRecogidos;
		// Whichever survivor Host finds first is used to reach its area, which is then reset.
		ControladorSobreviviente viejo = Host.Buscar<ControladorSobreviviente>();
		viejo.area.ReiniciarArea();
		Assert.Equal(recogidos, juego.sobrevivientesRecogidos);
		// Landing again calls none of the survivors that the reset took away; the new one runs aboard.
		Assert.Contains("text: Suvivors: 3/8\n", p.Jugar("hold estiloBotonFrenar 4", "show"));
		Assert.Null(viejo.objetivo);
	}

	[Fact]
	public void F5_RescuedSurvivorsAreNotSpawnedAgainUntilResetTargets()
	{
		Partida p = new Partida("VueloAndroid");
		// Saved rescues last across going back to the menu: the count stays 3/8, and area A spawns
		// neither its first survivor nor its arrow, until Reset Targets clears them.
		p.Jugar(Partida.aterrizarJuntoAA);
		p.Jugar("click estiloBotonPausa", "wait 0.1", "click estiloBotonMainMenu", "wait 1.1", "click estiloPlay", "wait 1");
		Assert.Contains("text: Suvivors: 3/8\n", p.Jugar("wait 0.1", "show"));
		Assert.Null(Partida.Objeto("SobrevivienteAreaA_0"));
		Assert.Null(Partida.Objeto("FlechaAreaA"));
		p.Jugar("click estiloBotonPausa", "wait 0.1", "click estiloBotonMainMenu", "wait 1.1", "click estiloOptions", "wait 0.1",
			"click estiloResetTargets", "click estiloBackBar", "wait 0.1", "click estiloPlay", "wait 1");
		Assert.Contains("text: Suvivors: 0/8\n", p.Jugar("wait 0.1", "show"));
		Assert.NotNull(Partida.Objeto("SobrevivienteAreaA_0"));
	}

	[Fact]
	public void F5_WithEverySurvivorSavedNoneSpawnsAndTheRoundEndsInGameOver()
	{
		Partida p = new Partida();
		// Marks five survivors of each area as saved, under the names the round spawns them with.
		for(int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetInt("SobrevivienteAreaA_" + i, 1);
			PlayerPrefs.SetInt("SobrevivienteAreaB_" + i, 1);
		}
		p.Jugar("click estiloPlay", "wait 1");
		// With all saved the count shows 8/8, nothing spawns or calls out, and the round is set to
		// be lost.
		string ronda = p.Jugar("wait 0.1", "show");
		Assert.Contains("text: Suvivors: 8/8\n", ronda);
		Assert.DoesNotContain("sound: sobreviviente", ronda);
		Assert.DoesNotContain("object: Sobreviviente", ronda);
		Assert.True(Host.Buscar<ControladorDeJuego>().debePerder);
		// The HUD is still up after 10 s; 57 more seconds, 67 in all, reach Game Over.
		p.Jugar("wait 10");
		Assert.Contains("estiloBotonAcelerar", p.Pantalla());
		p.Jugar("wait 57");
		Assert.Contains("estiloGameOver", p.Pantalla());
	}

	/// Frames run one by one until the plane is gone; gives its last position, heading and speed.
	private static (Vector3, Vector3, float) HastaExplotar(Partida p)
	{
		// The transform is held apart from the lookup so the last pose can be read once the plane
		// is gone.
		Transform avion = Partida.Objeto("Avion").transform;
		(Vector3, Vector3, float) antes = (avion.position, avion.forward, Navegador().velocidadActual);
		// At most 300 frames, 10 s; the values are taken before each frame, so on exit they are
		// those of the last frame the plane was seen in.
		for(int i = 0; i < 300 && Partida.Objeto("Avion") != null; i++)
		{
			antes = (avion.position, avion.forward, Navegador().velocidadActual);
			p.Jugar("wait 0.0333");
		}
		Assert.Null(Partida.Objeto("Avion"));
		return antes;
	}

	[Fact]
	public void F6_SteeringIntoTheObstacleBlowsThePlaneUpAndTheWreckFliesOn()
	{
		Partida p = new Partida("VueloAndroid");
		// Turning for four seconds sets the plane on a course into the obstacle, then flies it
		// straight.
		p.Jugar("wait 2", "tilt 0.1 0 -1", "wait 4", "tilt 0 0 -1");
		(Vector3 donde, Vector3 rumbo, float velocidad) = HastaExplotar(p);
		Assert.Contains("BUUM", p.salida.ToString());
		Transform explosion = Partida.Objeto("Explosion").transform;
		// The explosion appears within 2 units of where the plane was last seen, and its
		// horizontal velocity is within 1 of the plane's heading times its speed.
		Assert.True(Vector3.Distance(donde, explosion.position) < 2);
		Vector3 v = explosion.GetComponent<Rigidbody>().velocity;
		Assert.True(Vector3.Distance(new Vector3(v.x, 0, v.z), new Vector3(rumbo.x, 0, rumbo.z) * velocidad) < 1);
		p.Jugar("wait 4.5");
		Assert.Contains("estiloGameOver", p.Pantalla());
	}

	[Fact]
	public void F6_MeetingTheGroundFasterThan100BlowsThePlaneUp()
	{
		Partida p = new Partida("VueloAndroid");
		// Landed and still in one piece after 2 s.
		p.Jugar("wait 2", "axis Vertical 0.5", "wait 1", "axis Vertical 0", "wait 2");
		Assert.NotNull(Partida.Objeto("Avion"));
		// Two seconds of Accelerate on the ground take it past 100, and it blows up.
		p.Jugar("hold estiloBotonAcelerar 2");
		Assert.Null(Partida.Objeto("Avion"));
		Assert.NotNull(Partida.Objeto("Explosion"));
	}

	[Fact]
	public void F7_PauseNearlyStopsTimeAndTheEngineResumeBringsThemBack()
	{
		Partida p = new Partida("VueloAndroid");
		p.Jugar("wait 3");
		// Pause stops the engine, plays select and sets the time scale to 0.001.
		Assert.Equal("sound stopped: motor\nsound: seleccion\n", p.Jugar("click estiloBotonPausa"));
		Assert.Equal(0.001f, Time.timeScale);
		float reloj = Host.Buscar<ControladorDeJuego>().tiempoDeJuego;
		// At 0.001 each frame moves time by 0.001/30 s, so 60 frames add about 0.002 s to the game
		// clock.
		p.Jugar("wait 2");
		Assert.InRange(reloj - Host.Buscar<ControladorDeJuego>().tiempoDeJuego, 0, 0.01f);
		Assert.Equal(new[] { "estiloFondoPausa", "estiloBotonDespausar", "estiloBotonMainMenu" }, p.Pantalla());
		// Unpausing restarts the engine, then plays the back sound.
		Assert.Equal("sound: motor\nsound: volver\n", p.Jugar("click estiloBotonDespausar", "wait 0.1"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("estiloBotonAcelerar", p.Pantalla());
		// After the engine stops, a single select sound follows across tapping Pause and Main
		// Menu.
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloBotonPausa", "wait 0.1", "click estiloBotonMainMenu").Split("sound stopped: motor\n")[1]);
		Assert.Contains("fondoCargando", p.Pantalla());
		Assert.Equal("level: MenuPrincipal\n", p.Jugar("wait 1"));
	}

	[Fact]
	public void F8_AllCollectedWinsAndTheResultsButtonsLoadBehindTheOverlay()
	{
		Partida p = new Partida("VueloAndroid");
		p.Jugar(Partida.aterrizarJuntoAA);
		// Seven more seconds and another four of braking bring the rest aboard; the win screen is
		// then drawn.
		p.Jugar("wait 7", "hold estiloBotonFrenar 4", "wait 5");
		Assert.Contains("estiloWin", p.Pantalla());
		// Try Again loads silently behind the overlay, and 67 s later the new round ends in Game
		// Over.
		Assert.Equal("", p.Jugar("click estiloTryAgain"));
		Assert.Contains("fondoCargando", p.Pantalla());
		Assert.Equal("level: VueloAndroid\n", p.Jugar("wait 1"));
		p.Jugar("wait 67");
		Assert.Contains("estiloGameOver", p.Pantalla());
		Assert.Equal("", p.Jugar("click estiloMainMenu"));
		Assert.Contains("fondoCargando", p.Pantalla());
		Assert.Equal("level: MenuPrincipal\n", p.Jugar("wait 1"));
	}

	[Fact]
	public void F9_TheFollowCameraClosesOnThePlaneAndTheArrowsFaceDown()
	{
		Partida p = new Partida("VueloAndroid");
		Transform seguidora = Partida.Objeto("CamaraSeguidora").transform, avion = Partida.Objeto("Avion").transform;
		// Within half a second the follow camera closes to under half of its starting distance
		// from the plane.
		float lejos = Vector3.Distance(seguidora.position, avion.position);
		p.Jugar("wait 0.5");
		Assert.True(Vector3.Distance(seguidora.position, avion.position) < lejos / 2);
		// The arrows keep MirarAlPiso's default offset, 90 degrees: their tips (up) point at the floor.
		Assert.Equal(Vector3.down, Partida.Objeto("FlechaAreaA").transform.up);
		Assert.Equal(Vector3.down, Partida.Objeto("FlechaAreaB").transform.up);
	}

	/// <summary>
	/// A 6-unit box, on the given layer and either a trigger or solid, for the plane to fly into.
	/// </summary>
	private static void Caja(Vector3 donde, int capa, bool trigger)
	{
		GameObject go = new GameObject("Caja") { layer = capa };
		go.transform.position = donde;
		BoxCollider caja = go.AddComponent<BoxCollider>();
		caja.size = new Vector3(6, 6, 6);
		caja.isTrigger = trigger;
	}

	[Theory]
	[InlineData(0, true, false)]
	[InlineData(6, false, false)]
	[InlineData(1, true, true)]
	[InlineData(5, false, true)]
	public void LayerMasksDecideWhatBlowsThePlaneUp(int capa, bool trigger, bool explota)
	{
		Partida p = new Partida("VueloAndroid");
		p.Jugar("wait 4");
		PosicionadorAvion nave = Host.Buscar<PosicionadorAvion>();
		// The mask 1 << 5 = 32 holds only layer 5; the box waits 20 units ahead, and 2 s of cruise
		// reach it.
		nave.capaExplotar = 1 << 5;
		Caja(nave.transform.position + new Vector3(0, 0, 20), capa, trigger);
		p.Jugar("wait 2");
		// A trigger on layer 1 and a solid box on layer 5 blow the plane up; a trigger on layer 0
		// and a solid box on layer 6 do not.
		Assert.Equal(explota, Partida.Objeto("Avion") == null);
	}

	[Fact]
	public void OnTheGroundThePlaneRefusesNoseDownAndBrakingToZeroLandsItOnce()
	{
		Partida p = new Partida("VueloAndroid");
		NavegadorAvion nav = Navegador();
		int aterrizajes = 0;
		// Counts each landing event the navigator raises.
		nav.AvionHaAterrizado += () => aterrizajes++;
		p.Jugar("wait 2", "axis Vertical 0.5", "wait 1", "axis Vertical 0", "wait 1");
		Assert.True(nav.enPiso);
		float altura = nav.transform.position.y, cabeceo = nav.direccionAvance.eulerAngles.x;
		// Once down, Vertical 1 and a forward tilt leave the pitch unchanged to two decimals and
		// never take the plane more than 0.01 lower.
		p.Jugar("axis Vertical 1", "tilt 0 0.3 -0.95", "wait 1");
		Assert.Equal(cabeceo, nav.direccionAvance.eulerAngles.x, 2);
		Assert.True(nav.transform.position.y >= altura - 0.01f);
		// Braking to exactly zero raises the landing event once, not once per frame at rest.
		p.Jugar("axis Vertical 0", "tilt 0 0 -1", "hold estiloBotonFrenar 4");
		Assert.Equal(0, nav.velocidadActual);
		Assert.Equal(1, aterrizajes);
	}

	[Fact]
	public void ViewWrapsAroundToThePlayersCamera()
	{
		Partida p = new Partida("VueloAndroid");
		Camera[] camaras = Host.Buscar<ControladorDeJuego>().camaras;
		// Two taps reach the third camera, and a third tap wraps back to the first.
		p.Jugar("click estiloBotonVista", "click estiloBotonVista");
		Assert.Equal(new[] { false, false, true }, camaras.Select(c => c.enabled && c.GetComponent<AudioListener>().enabled));
		p.Jugar("click estiloBotonVista");
		Assert.Equal(new[] { true, false, false }, camaras.Select(c => c.enabled && c.GetComponent<AudioListener>().enabled));
	}
}
