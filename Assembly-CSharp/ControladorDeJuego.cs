/*
 * Runs one timed round of play. Start has every survivor area spawn its survivors and adds up how
 * many must be collected. It saves the plane's speeds and sets them to zero for a launch delay,
 * then a coroutine restores them and starts the plane. Update counts the clock down and plays a
 * one-time warning. When time runs out, every survivor is collected, or Explotar is called, vivo
 * turns false; tiempoReinicio seconds later the plane is stopped and ControladorMenus is sent to
 * menu 2. The HUD and the collision script reach the plane only through the public methods here.
 */
using UnityEngine;
using System.Collections;

public class ControladorDeJuego : MonoBehaviour
{
	public float tiempoHastaIniciar = 2f;
	public float tiempoJuego = 30f;
	public float tiempoAdvertencia = 60f;
	public float tiempoIrAPagina = 240f;
	public string url ="http://studio.example";
    public Camera[] camaras;
    public NavegadorAvion navegador;
    public GUIHud hud;
    public PosicionadorAvion nave;
    public Transform spawnAvion;
	public ControladorMenus cm;
    
	/// <summary>
	/// Seconds left in the round, shown by GUIHud through tiempoDeJuego; it starts at tiempoJuego +
	/// tiempoHastaIniciar, so with the defaults 30 + 2 it reads 32 and the launch delay is counted
	/// in it.
	/// </summary>
	public float timerJuego;
	private float timerReinicio;
    private float tiempoReinicio = 4f;
	/// <summary>
	/// Cleared by timeout, by collecting every survivor or by a crash; once false, Update stops the
	/// clock and runs the end-of-round countdown instead.
	/// </summary>
	private bool vivo=true;
    private GameObject ultimaExplosion;
	
	public AudioClip audioSobreviviente;
	public AudioClip audioAdvertenciaTiempo;
	private AudioSource aus;
	private bool advertenciaReproducida;
	public float volumenAudioSobreviviente;
	public float volumenAudioTimeout;
	
	public int sobrevivientesRecogidos;
	public int sobrevivientesPorRecoger;
	
	public Transform ContenendorAreasSobrevivientes;
	public Transform[] areasSobrevivientes;
	
	public GameObject explosion;
	public bool debePerder;
	private float velocidadNormalAvion;
	private float velocidadFrenadoAire;
	private float velocidadBoost;
	/// <summary>
	/// True while the areas spawn survivors in Start, so any survivor counted then skips the sound
	/// and the win check in sobrevivienteRecogido.
	/// </summary>
	private bool enSpawn=true;
	
	private bool envioAPagina;

	
	// Use this for initialization
	void Start () 
	{   
        Time.timeScale = 1f;
        aus = audio;
		timerJuego = tiempoJuego + tiempoHastaIniciar;
        if (hud)
        {
            hud.controlador = this;
        }
		
		if(ContenendorAreasSobrevivientes)
		{
			enSpawn = true;
			foreach(Transform area in ContenendorAreasSobrevivientes)
			{
				AreaSobrevivientes sup = area.GetComponent<AreaSobrevivientes>();
				if(sup)
				{
					sup.controlador = this;
					sup.avion = navegador;
					sup.SpawnSobrevivientes();
					// The total to collect is the sum of every area's cantidadSobrevivientes, e.g.
					// areas of 3 and 5 give 8.
					sobrevivientesPorRecoger += sup.cantidadSobrevivientes;
				}
				
			}
			PlayerPrefs.SetInt("ReiniciarObjetivos",0);
			enSpawn = false;
		}
        reiniciarEjes();
        // The speeds must be read before they are zeroed below, or EsperarParaNivelar would
        // restore zeros.
        velocidadNormalAvion = navegador.velocidad;
        velocidadFrenadoAire = navegador.velocidadFrenadoAire;
        velocidadBoost = navegador.velocidadBoost;
		
		debePerder = sobrevivientesRecogidos == sobrevivientesPorRecoger;

        navegador.velocidad = 0f;
        navegador.velocidadFrenadoAire = 0f;
        navegador.velocidadBoost = 0f;
		StartCoroutine(EsperarParaNivelar(tiempoHastaIniciar));	
	}

    public Camera CamaraActual
    {
        // camaraActual starts at 0 and is moved only by cambiarCamara.
        get { return camaras[camaraActual].GetComponent<Camera>(); }
    }

    /// <summary>
    /// After the launch delay this restores the saved speeds, enables every script on the current
    /// camera, starts navegador and nave, and levels the plane.
    /// </summary>
    public IEnumerator EsperarParaNivelar(float tiempo)
    {
        yield return new WaitForSeconds(tiempo);

        navegador.velocidad = velocidadNormalAvion;
        navegador.velocidadFrenadoAire = velocidadFrenadoAire;
        navegador.velocidadBoost = velocidadBoost;

        MonoBehaviour[] comps = CamaraActual.GetComponents<MonoBehaviour>();
        foreach(MonoBehaviour c in comps)
        {
            c.enabled = true;
        }
        navegador.iniciar();
        nave.iniciar();
		reiniciarEjes();
    }

    public void pausar(bool pausar)
    {
        if (pausar)
        {
            // The near-zero scale slows every time-driven update almost to a stop, and the engine
            // sound is stopped with it and played again on resume.
            Time.timeScale = 0.001f;
            navegador.audioMotor.Stop();
        }
        else
        {
            Time.timeScale = 1f;
            navegador.audioMotor.Play();
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(vivo)
		{
			timerJuego -= Time.deltaTime;
			// Plays only once per round; with the defaults, 60 against a starting 32, it fires on
			// the first frame.
			if(timerJuego <= tiempoAdvertencia && !advertenciaReproducida)
			{
				aus.volume = volumenAudioTimeout;
				aus.PlayOneShot(audioAdvertenciaTiempo);
				advertenciaReproducida = true;
			}
			
			if(envioAPagina && timerJuego <= tiempoIrAPagina)
			{
				envioAPagina = false;
				Application.OpenURL(url);
			}
			if(timerJuego <= 0f)
			{
				//perder
				vivo = false;
			}
		}
		else
		{
			timerReinicio+=Time.deltaTime;
			// Keeps firing every frame after the countdown, but CambiarMenu returns at once when
			// menu 2 is already active.
			if(timerReinicio > tiempoReinicio)
			{
				navegador.parar();
				nave.enabled = false;
				navegador.enabled =false;
				cm.CambiarMenu(2);
			}
		}
	}

    public float tiempoDeJuego
    {
        get { return timerJuego; }
    }

    public void reiniciarEjes()
    {
        navegador.ReiniciarEjes();
    }
	
	public void Acelerar(bool acelerar)
	{
		if(navegador)
		{
			navegador.acelerar(acelerar);	
		}
	}
	
	public void Frenar(bool frenar)
	{
		if(navegador)
		{
			navegador.frenar(frenar);	
		}
	}
	
	/// <summary>
	/// Only the first call while vivo does anything. The explosion is spawned at the plane's pose
	/// and launched along its forward direction times the current speed, which is read before the
	/// plane is deactivated and navegador disabled.
	/// </summary>
	public void Explotar()
	{
		if(vivo)
		{
			vivo=false;
			nave.Explotar();
			navegador.Explotar();
			//Genero la explosion.
			ultimaExplosion =(GameObject) Instantiate(explosion,nave.transform.position,nave.transform.rotation);
			LanzadorAvionDestruido lad = ultimaExplosion.GetComponent<LanzadorAvionDestruido>();
			lad.lanzar(nave.transform.forward * navegador.velocidadActual);
			//termino el juego
			nave.gameObject.SetActiveRecursively(false);
			navegador.enabled = false;
		}
	}
	
	int camaraActual;
	
	public void cambiarCamara()
	{
		// Cycles through the cameras, e.g. with 3 cameras index 2 goes back to 0.
		camaraActual = (camaraActual+1)%camaras.Length;
        AudioListener oyente = null;
		for(int i=0; i<camaras.Length;i++)
		{
            // Every camera needs an AudioListener; only the active camera's listener stays
            // enabled, so exactly one listener is on.
            oyente = camaras[i].GetComponent<AudioListener>();
			if( i != camaraActual )
			{
				camaras[i].enabled = false;
                oyente.enabled = false;
			}
			else
			{
				camaras[i].enabled = true;
                oyente.enabled = true;
			}
		}
        // The camera named CamaraEnSitio is moved to the plane's position each time it is
        // selected.
        if (camaras[camaraActual].name == "CamaraEnSitio")
        {
            camaras[camaraActual].transform.position = navegador.transform.position;
        }
	}
	
	public void sobrevivienteRecogido()
	{
		Debug.Log("Sobreviviente Recogido");
		sobrevivientesRecogidos++;
		if(!enSpawn)
		{
			aus.volume = volumenAudioSobreviviente;
			aus.PlayOneShot(audioSobreviviente);
			// The win check only runs outside spawning, so survivors counted during Start can't
			// end the round.
			if(sobrevivientesRecogidos == sobrevivientesPorRecoger)
			{
				//ganar
				vivo = false;
			}
		}
	}
}
