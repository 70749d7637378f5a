/*
 * Checks the main menu scene through Partida. Each test starts the scene on a chosen menu index,
 * taps controls by their style names, advances time with wait, and compares what was printed and
 * which controls were drawn. Printed sounds and level lines show what each tap caused, and
 * Escenas.menus gives direct access to the ControladorMenus for its active index, its menu list
 * and its loading flag. The indices used here are 0 main, 1 collect mode, 2 options, 3 airplanes,
 * 4 credits and 5 buy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasMenus
{
	[Fact]
	public void M1_MainMenuPlayDrawsTheOverlayAndLoadsTheFlight()
	{
		Partida p = new Partida();
		Assert.Equal(new[] { "estiloFondo", "estiloLogo", "estiloPlay", "estiloOptions" }, p.Pantalla());
		// Play makes no sound; the loading overlay is drawn after the main menu's four controls,
		// which stay on screen.
		Assert.Equal("", p.Jugar("click estiloPlay"));
		Assert.Equal(new[] { "estiloFondo", "estiloLogo", "estiloPlay", "estiloOptions", "fondoCargando", "spinner1" }, p.Pantalla());
		// A load ends on the 30th frame: 0.9667 s is 29 frames of 1/30 s, so the plane is not
		// there yet, and one more frame brings the flight in.
		Assert.Equal("", p.Jugar("wait 0.9667"));
		Assert.Null(Partida.Objeto("Avion"));
		Assert.Equal("level: VueloAndroid\n", p.Jugar("wait 0.0333"));
		Assert.NotNull(Partida.Objeto("Avion"));
	}

	[Fact]
	public void M1_OptionsOpensWithTheSelectSound()
	{
		Partida p = new Partida();
		// The select sound and the Options controls are checked only after 0.1 s has run.
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloOptions", "wait 0.1"));
		Assert.Contains("estiloAudio", p.Pantalla());
	}

	[Fact]
	public void M1_WhileLoadingPlayAndOptionsDoNothingMore()
	{
		Partida p = new Partida();
		// Once a load has begun, taps on Options and Play print nothing and leave menu 0 active.
		Assert.Equal("", p.Jugar("click estiloPlay", "wait 0.1", "click estiloOptions", "click estiloPlay", "wait 0.1"));
		Assert.Equal(0, Escenas.menus.menuActivo);
		Assert.DoesNotContain("estiloAudio", p.Pantalla());
		// A single level line shows that the second Play started no second load.
		Assert.Equal("level: VueloAndroid\n", p.Jugar("wait 2"));
	}

	[Fact]
	public void M2_AudioToggleTurnsSoundOnWithABeepMutesWhatFollowsAndOnAgainHearsWhatWaited()
	{
		Partida p = new Partida("MenuPrincipal", 2);
		// Starting from 0.5 shows that the toggle sets the volume to exactly 1, rather than
		// leaving it as it was.
		AudioListener.volume = 0.5f;
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloAudio"));
		Assert.Equal((1f, false), (AudioListener.volume, AudioListener.pause));
		// With volume 0 and pause on, each select sound is held back instead of printed; Credits
		// leads to menu 4 and Back there returns to options, so the next Audio tap is on the
		// options menu again.
		Assert.Equal("", p.Jugar("click estiloAudio", "click estiloResetTargets", "click estiloCreditos", "wait 0.1", "click estiloBackBar", "wait 0.1"));
		Assert.Equal((0f, true), (AudioListener.volume, AudioListener.pause));
		// Reset targets, Credits and Back waited; the toggle's beep comes last.
		Assert.Equal(string.Concat(Enumerable.Repeat("sound: seleccion\n", 4)), p.Jugar("click estiloAudio"));
		Assert.Equal((1f, false), (AudioListener.volume, AudioListener.pause));
	}

	[Fact]
	public void M2_ResetTargetsCreditsAndBackBar()
	{
		Partida p = new Partida("MenuPrincipal", 2);
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloResetTargets"));
		// The flag stored here is what later makes the flight spawn rescued survivors again (see
		// F5 in PruebasVuelo).
		Assert.Equal(1, PlayerPrefs.GetInt("ReiniciarObjetivos", 0));
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloCreditos", "wait 0.1"));
		Assert.Contains("estiloTitulo", p.Pantalla());
		// A fresh run is needed because Credits has left menu 2.
		p = new Partida("MenuPrincipal", 2);
		Assert.Equal("sound: volver\n", p.Jugar("click estiloBackBar", "wait 0.1"));
		Assert.Contains("estiloPlay", p.Pantalla());
	}

	[Fact]
	public void M3_CreditsShowTheirTextAndGoBackToOptions()
	{
		Partida p = new Partida("MenuPrincipal", 4);
		Assert.Equal(new[] { "estiloFondo", "estiloTitulo", "estiloTexto", "estiloBackBar" }, p.Pantalla());
		// Back from credits plays the select sound; in every case these tests check, only a move
		// to menu 0 plays the back sound.
		Assert.Equal("sound: seleccion\n", p.Jugar("click estiloBackBar", "wait 0.1"));
		Assert.Contains("estiloAudio", p.Pantalla());
	}

	[Fact]
	public void M4_CollectModeLoadsTheFlightAndBackBarGoesToTheMainMenu()
	{
		Partida p = new Partida("MenuPrincipal", 1);
		// Collect Mode starts the same silent load as Play.
		Assert.Equal("", p.Jugar("click estiloCollectMode"));
		Assert.Contains("fondoCargando", p.Pantalla());
		Assert.Equal("level: VueloAndroid\n", p.Jugar("wait 1"));
		p = new Partida("MenuPrincipal", 1);
		Assert.Equal("sound: volver\n", p.Jugar("click estiloBackBar", "wait 0.1"));
		Assert.Contains("estiloPlay", p.Pantalla());
	}

	[Fact]
	public void M5_AirplanesShowsPurchaseAndUpgradesWithNoAction()
	{
		Partida p = new Partida("MenuPrincipal", 3);
		Assert.Equal(new[] { "estiloFondo", "estiloLogo", "estiloPurchase", "estiloUpgrades", "estiloBackBar" }, p.Pantalla());
		// Both buttons are drawn but print nothing and keep menu 3 active.
		Assert.Equal("", p.Jugar("click estiloPurchase", "click estiloUpgrades"));
		Assert.Equal(3, Escenas.menus.menuActivo);
		Assert.Equal("sound: volver\n", p.Jugar("click estiloBackBar", "wait 0.1"));
		Assert.Contains("estiloPlay", p.Pantalla());
	}

	[Fact]
	public void M6_BuyIsHeldInTheListAndShowsNothing()
	{
		Partida p = new Partida("MenuPrincipal", 5);
		// The show command lists drawn controls as "control:" lines, so none means the buy menu
		// draws nothing.
		Assert.IsType<MenuBuy>(Escenas.menus.menus[5]);
		Assert.DoesNotContain("control:", p.Jugar("wait 0.5", "show"));
	}

	[Fact]
	public void M7_LoadingOverlayDrawsTheBoxThenTheSpinnerFrameByFrameAndWraps()
	{
		Partida p = new Partida();
		// Set before the tap, so the spinner changes image every 1/8 s from the first frame of
		// loading.
		Partida.Objeto("Cargador").GetComponent<AnimadorGUITexture>().framesPorSegundo = 8;
		string visto = "";
		p.Jugar("click estiloPlay");
		// Seventeen frames show image 1 three times, images 2, 3 and 4 four times each, then image
		// 1 twice: the spinner has four images and wraps around.
		for(int i = 0; i < 17; i++)
		{
			// Indices 4 and 5, because the main menu's four controls are drawn first.
			Assert.Equal("fondoCargando", p.Pantalla()[4]);
			// Substring(7) drops "spinner" and keeps the image number, so "spinner3" adds "3".
			visto += p.Pantalla()[5].Substring(7);
			p.Jugar("wait 0.0333");
		}
		// 1/8 s is more than three frames of 1/30 s and less than four.
		Assert.Equal("11122223333444411", visto);
	}

	[Fact]
	public void M8_CambiarMenuReturnsEarlyForTheShownMenuElsePlaysBackOrSelect()
	{
		Partida p = new Partida("MenuPrincipal", 3);
		ControladorMenus cm = Escenas.menus;
		// With the flag forced on, asking for the menu already shown returns at once: the flag
		// stays on and no sound plays.
		cm.cargando = true;
		cm.CambiarMenu(3);
		Assert.True(cm.cargando);
		Assert.Equal("", p.Jugar("wait 0.1"));
		cm.CambiarMenu(4);
		Assert.False(cm.cargando);
		cm.CambiarMenu(0);
		// Read straight from salida, because these calls were made outside Jugar, which clears it
		// first; moving to menu 4 played select and moving to menu 0 played back.
		Assert.Equal("sound: seleccion\nsound: volver\n", p.salida.ToString());
	}
}
