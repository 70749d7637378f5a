/*
 * Draws the in-flight touch controls and keeps two text meshes showing the survivor count and the
 * remaining time. Update reads ControladorDeJuego each frame and builds the two strings.
 * dibujarGUI, called through the ControladorMenus set by establecerControlador, copies those
 * strings into the text meshes and turns button presses into calls on ControladorDeJuego. Until
 * Update has run once, both strings are null.
 */
using UnityEngine;

public class MenuHUD : MonoBehaviour, IControladorMenu {

	public GUIStyle estiloBotonAcelerar;
	public GUIStyle estiloBotonFrenar;
	public GUIStyle estiloBotonNivelador;
	public GUIStyle estiloBotonAyuda;
	public GUIStyle estiloBotonPausa;
	public GUIStyle estiloBotonVista;
	
	private ControladorMenus controladorMenus;
	public ControladorDeJuego controlador;
	public TextMesh textoCrono;
	public TextMesh textoSobrevivientes;
	
	private Rect posicionBotonAcelerar;
	private Rect posicionBotonFrenar;
	private Rect posicionBotonNivelador;
	private Rect posicionBotonAyuda;
	private Rect posicionBotonPausa;
	private Rect posicionBotonVista;
	private bool pausado;
	
	private float dimensionMenor;
	private float dimensionMayor;
	
	private int i;
	// Use this for initialization
	void Start () 
	{
		// Button rects are sized from the shorter and longer screen sides, so they keep their
		// place whatever way the screen reports its size. On an 800x480 screen the accelerate
		// button starts at x 8, y 96.
		this.dimensionMenor=Screen.width<Screen.height?Screen.width:Screen.height;
		this.dimensionMayor=Screen.width>Screen.height?Screen.width:Screen.height;
		
		this.posicionBotonAcelerar=new Rect(0.01f*dimensionMayor,0.2f*dimensionMenor, dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		this.posicionBotonFrenar=new Rect(0.01f*dimensionMayor,0.4f*dimensionMenor, dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		this.posicionBotonNivelador=new Rect(0.01f*dimensionMayor,0.6f*dimensionMenor, dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		
		this.posicionBotonAyuda=new Rect(0.87f*dimensionMayor, 0.2f * dimensionMenor,  dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		this.posicionBotonPausa=new Rect(0.87f*dimensionMayor, 0.4f * dimensionMenor,  dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		this.posicionBotonVista=new Rect(0.87f*dimensionMayor, 0.6f * dimensionMenor,  dimensionMayor*0.111816406f, dimensionMenor * 0.14908855f);
		
		
	}
	
	private System.TimeSpan timeSpan;
	private string timeText;
	private string txtSobrevivientes, txtCrono;
	void Update()
	{
		// Only the minute and second parts are shown, so 125 seconds reads 02:05 and any whole
		// hours are dropped.
		timeSpan = System.TimeSpan.FromSeconds(controlador.tiempoDeJuego);
		
        timeText=string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

		txtSobrevivientes = "Suvivors: " + controlador.sobrevivientesRecogidos + "/" + controlador.sobrevivientesPorRecoger;
		txtCrono = "Time Left: " + timeText;
	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus=cm;
	}
	
	public void dibujarGUI()
	{
		this.textoSobrevivientes.text = txtSobrevivientes;
		this.textoCrono.text = txtCrono;
	
		// RepeatButton reports true while the button is held, and the else branch sends false on
		// every other pass, so the value given to Acelerar follows the finger each time the GUI is
		// drawn.
		if(GUI.RepeatButton(posicionBotonAcelerar,string.Empty, estiloBotonAcelerar))
		{
			controlador.Acelerar(true);
		}
		else
		{
			controlador.Acelerar(false);
		}
		if(GUI.RepeatButton(posicionBotonFrenar,string.Empty, estiloBotonFrenar))
		{
			controlador.Frenar(true);
		}else{
			controlador.Frenar(false);
		}
		
		if(GUI.Button(posicionBotonNivelador,string.Empty, estiloBotonNivelador))
		{
			controlador.reiniciarEjes();
		}
		
		// Pausing also resets the axes before handing over to menu index 1.
		if(GUI.Button(posicionBotonPausa,string.Empty, estiloBotonPausa))
		{
			pausado=true;
			controladorMenus.pausar(pausado);
			controlador.reiniciarEjes();
			controladorMenus.CambiarMenu(1);
		}
		
		if(GUI.Button(posicionBotonVista,string.Empty, estiloBotonVista))
		{
			controlador.cambiarCamara();
		}
	}
}
