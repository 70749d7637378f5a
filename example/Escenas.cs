/*
 * The two levels that the scripts load by name, built the way their scenes hold them: the objects, the
 * game's components and what an inspector would set on them. Art and sound are blank placeholders.
 */
using UnityEngine;

public static class Escenas
{
	/// <summary>
	/// Masks are built as 1 &lt;&lt; layer. For example, capaPiso 9 gives 512 and capaObstaculo 1
	/// gives 2.
	/// </summary>
	public const int capaObstaculo = 1, capaAvion = 8, capaPiso = 9;

	/// The ControladorMenus of the level built last.
	public static ControladorMenus menus;

	/// <summary>
	/// Host.Reiniciar clears the registrations, so this must run after it and before any
	/// CargarNivel.
	/// </summary>
	public static void Registrar()
	{
		Host.RegistrarNivel("MenuPrincipal", MenuPrincipal);
		Host.RegistrarNivel("VueloAndroid", VueloAndroid);
	}

	private static GameObject Objeto(string nombre, Vector3 posicion, Transform padre = null)
	{
		GameObject go = new GameObject(nombre);
		// The parent is set before the position, so the position given is in world space.
		go.transform.parent = padre;
		go.transform.position = posicion;
		return go;
	}

	private static T Menu<T>() where T : MonoBehaviour, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// Each call replaces the static menus field, so it ends up holding the level built last. The
	/// order of lista is the order the menu index counts in: in MenuPrincipal, 0 is MenuPrincipal
	/// and 2 is MenuOptions.
	/// </summary>
	private static ControladorMenus Menus(ControladorDeJuego controlador, params MonoBehaviour[] lista)
	{
		GameObject go = new GameObject("ControladorMenus");
		go.AddComponent<AudioSource>();
		menus = go.AddComponent<ControladorMenus>();
		menus.audioSeleccion = new AudioClip("seleccion");
		menus.audioVolver = new AudioClip("volver");
		menus.controlador = controlador;
		menus.menus = lista;
		GameObject cargador = new GameObject("Cargador");
		cargador.AddComponent<AnimadorGUITexture>().texturas = new Texture2D[] {
			new Texture2D("spinner1"), new Texture2D("spinner2"), new Texture2D("spinner3"), new Texture2D("spinner4") };
		menus.cargador = cargador.AddComponent<GUICargandoCS>();
		return menus;
	}

	public static void MenuPrincipal()
	{
		// The main menu has no game controller, so it is passed as null.
		Menus(null, Menu<MenuPrincipal>(), Menu<MenuPlay>(), Menu<MenuOptions>(), Menu<MenuAirplane>(), Menu<MenuCreditos>(), Menu<MenuBuy>());
	}

	private static BoxCollider Caja(GameObject go, Vector3 tamanio, bool trigger)
	{
		BoxCollider caja = go.AddComponent<BoxCollider>();
		caja.size = tamanio;
		caja.isTrigger = trigger;
		return caja;
	}

	private static Camera Camara(string nombre, Vector3 posicion, bool activa)
	{
		GameObject go = Objeto(nombre, posicion);
		Camera camara = go.AddComponent<Camera>();
		// The AudioListener follows the camera's enabled state, so only the one active camera
		// listens.
		camara.enabled = activa;
		go.AddComponent<AudioListener>().enabled = activa;
		return camara;
	}

	private static AreaSobrevivientes Area(string nombre, Vector3 posicion, int cantidad, Transform contenedor, GameObject prefab)
	{
		GameObject go = Objeto(nombre, posicion, contenedor);
		AreaSobrevivientes area = go.AddComponent<AreaSobrevivientes>();
		// The area starts disabled; nothing here enables it.
		area.enabled = false;
		area.cantidadSobrevivientes = cantidad;
		// The plane must stop within 25 of the area's centre, and survivors appear within 8 on x
		// and z.
		area.cercaniaAvion = 25;
		area.radioDistribucionSobrevivientes = 8;
		area.prefabSobrevivientes = new GameObject[] { prefab };
		// The arrow is a child 15 above the area.
		GameObject flecha = Objeto("Flecha" + nombre, posicion + new Vector3(0, 15, 0), go.transform);
		flecha.AddComponent<MirarAlPiso>();
		area.flecha = flecha.transform;
		GameObject zona = Objeto("Zona" + nombre, posicion + new Vector3(0, 20, 0), go.transform);
		zona.AddComponent<TriggerActivadorZona>();
		// The zone's trigger box is centred 20 above the area and is 40 tall, so it spans heights
		// 0 to 40 above the area. It covers 60 on x and 80 on z.
		Caja(zona, new Vector3(60, 40, 80), true);
		return area;
	}

	public static void VueloAndroid()
	{
		GameObject juego = Objeto("ControladorDeJuego", Vector3.zero);
		juego.AddComponent<AudioSource>();
		ControladorDeJuego controlador = juego.AddComponent<ControladorDeJuego>();
		controlador.tiempoJuego = 60;
		controlador.tiempoAdvertencia = 20;
		controlador.audioSobreviviente = new AudioClip("sobreviviente");
		controlador.audioAdvertenciaTiempo = new AudioClip("advertencia");
		controlador.volumenAudioSobreviviente = 1;
		controlador.volumenAudioTimeout = 1;

		GameObject piso = Objeto("Piso", new Vector3(0, -5, 0));
		piso.layer = capaPiso;
		// The box is 10 tall with its centre at -5, so its top lies at height 0.
		Caja(piso, new Vector3(4000, 10, 4000), false);
		GameObject obstaculo = Objeto("Obstaculo", new Vector3(60, 20, 100));
		obstaculo.layer = capaObstaculo;
		// The obstacle is centred at height 20 with a height of 40, so it stands from 0 to 40.
		Caja(obstaculo, new Vector3(20, 40, 20), false);

		Camera camaraJugador = Camara("CamaraJugador", new Vector3(0, 8, 0), true);
		AudioSource motor = camaraJugador.gameObject.AddComponent<AudioSource>();
		motor.clip = new AudioClip("motor");
		motor.enabled = false;
		// The player camera carries the flight components; its engine sound starts disabled.
		NavegadorAvion navegador = camaraJugador.gameObject.AddComponent<NavegadorAvion>();
		navegador.audioMotor = motor;
		NiveladorRoll nivelador = camaraJugador.gameObject.AddComponent<NiveladorRoll>();
		nivelador.rayoIzquierdo = new Vector3(-5, 0, 0);
		nivelador.rayoDerecho = new Vector3(5, 0, 0);
		// The leveling rays point 5 to the left and right and look only at the floor layer.
		nivelador.capaImpacto = 1 << capaPiso;

		GameObject avion = Objeto("Avion", new Vector3(0, 2, 5));
		avion.layer = capaAvion;
		CharacterController cc = avion.AddComponent<CharacterController>();
		// The controller is a box 2 wide and 2 tall around the plane, inside a 4 by 3 by 6 trigger
		// box on the same object.
		cc.radius = 1;
		cc.height = 2;
		PosicionadorAvion nave = avion.AddComponent<PosicionadorAvion>();
		nave.navegadorDeJugador = navegador;
		nave.controlador = controlador;
		// The plane is stopped by the floor layer and uses the obstacle layer as its explode mask.
		nave.capaPiso = 1 << capaPiso;
		nave.capaExplotar = 1 << capaObstaculo;
		nave.rayoTrasero = new Vector3(0, 0, -2);
		nave.rayoDelantero = new Vector3(0, 0, 2);
		// The DummyRotacion child starts at the plane's own position.
		nave.dummyRotacion = Objeto("DummyRotacion", avion.transform.position, avion.transform).transform;
		avion.AddComponent<DetectarColision>().controlador = controlador;
		Caja(avion, new Vector3(4, 3, 6), true);

		Camera enSitio = Camara("CamaraEnSitio", new Vector3(0, 30, -30), false);
		Camera seguidora = Camara("CamaraSeguidora", new Vector3(0, 12, -10), false);
		seguidora.gameObject.AddComponent<LerpTransform>().objetivo = avion.transform;

		GameObject sobreviviente = new GameObject("Sobreviviente");
		// The survivor is marked as a prefab before its components are added, so only its clones
		// run.
		Host.HacerPrefab(sobreviviente);
		ControladorSobreviviente cs = sobreviviente.AddComponent<ControladorSobreviviente>();
		cs.velocidad = 6;
		cs.velocidadDeRotacion = 360;
		cs.animacionCorrer = new AnimationClip("correr");
		cs.animacionCaminar = new AnimationClip("caminar");
		cs.animacionQuiento = new AnimationClip("quieto");
		sobreviviente.AddComponent<CharacterController>();
		sobreviviente.AddComponent<Animation>();

		GameObject explosion = new GameObject("Explosion");
		Host.HacerPrefab(explosion);
		explosion.AddComponent<LanzadorAvionDestruido>().avion = explosion.AddComponent<Rigidbody>();

		GameObject areas = Objeto("AreasSobrevivientes", Vector3.zero);
		// There are 3 survivors at z 80 and 5 at z 200, so the level holds 8 in all.
		Area("AreaA", new Vector3(0, 0, 80), 3, areas.transform, sobreviviente);
		Area("AreaB", new Vector3(0, 0, 200), 5, areas.transform, sobreviviente);

		TextMesh crono = Objeto("TextoCrono", Vector3.zero).AddComponent<TextMesh>();
		TextMesh cuenta = Objeto("TextoSobrevivientes", Vector3.zero).AddComponent<TextMesh>();
		MenuHUD hud = Menu<MenuHUD>();
		hud.controlador = controlador;
		hud.textoCrono = crono;
		hud.textoSobrevivientes = cuenta;
		MenuResultado resultado = Menu<MenuResultado>();
		resultado.cdj = controlador;

		// The camera order is player, in-place, then follower.
		controlador.camaras = new Camera[] { camaraJugador, enSitio, seguidora };
		controlador.navegador = navegador;
		controlador.nave = nave;
		controlador.ContenendorAreasSobrevivientes = areas.transform;
		controlador.explosion = explosion;
		// Menus is built last, so Escenas.menus points at this level's menus: index 0 is the HUD,
		// 1 is pause and 2 is the result screen.
		controlador.cm = Menus(controlador, hud, Menu<MenuPausa>(), resultado);
	}
}
