/*
 * Draws the options screen and applies its choices. A back bar returns to menu 0, an audio toggle
 * mutes or restores AudioListener, one button stores a reset flag in PlayerPrefs and a credits
 * button leads to menu 4. The layout is fixed in Start from the screen's shorter and longer sides,
 * and ControladorMenus must be set through establecerControlador before dibujarGUI runs.
 */
using UnityEngine;

public class MenuOptions : MonoBehaviour, IControladorMenu {
	
	public GUIStyle estiloFondo;
	public GUIStyle estiloLogo;
	public GUIStyle estiloBackBar;
	public GUIStyle estiloMusica;
	public GUIStyle estiloEfectos;
	public GUIStyle estiloResetTargets;
	public GUIStyle estiloCreditos;
	public GUIStyle estiloAudio;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondo;
	private Rect posicionLogo;
	private Rect posicionBackBar;
	private Rect posicionMusica;
	private Rect posicionEfectos;
	private Rect posicionAudio;
	private Rect posicionResetTargets;
	private Rect posicionCreditos;
	/// <summary>
	/// Holds the last state of the audio toggle. It starts false on every load, whatever
	/// AudioListener's current volume or pause state is.
	/// </summary>
	private bool boton; //audio
	
	private float dimensionMenor;
	private float dimensionMayor;
	
	
	// Use this for initialization
	void Start () 
	{
		this.dimensionMenor=Screen.width<Screen.height?Screen.width:Screen.height;
		this.dimensionMayor=Screen.width>Screen.height?Screen.width:Screen.height;
		
     	this.posicionFondo = new Rect(0, 0, dimensionMayor, dimensionMenor);
		this.posicionLogo = new Rect(0, 0, dimensionMayor, dimensionMenor * 0.5f);
		this.posicionBackBar = new Rect(0, 0.90494794f* dimensionMenor, dimensionMayor, 0.095052086f * dimensionMenor);
		this.posicionMusica=new Rect(0.12f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionEfectos=new Rect(0.32f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionAudio=new Rect(0.22f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionResetTargets=new Rect(0.42f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionCreditos=new Rect(0.62f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo, string.Empty, estiloFondo);
		GUI.Box(posicionLogo,string.Empty, estiloLogo);
		if(GUI.Button(posicionBackBar,string.Empty, estiloBackBar))
		{
			controladorMenus.CambiarMenu(0);
		}
		
		bool t = GUI.Toggle(posicionAudio,boton,string.Empty,estiloAudio);

		// Acts only when the toggle changes, so AudioListener is touched once per click rather
		// than on every GUI pass. Going from off to on beeps and sets volume 1 unpaused; going
		// from on to off sets volume 0 and pauses.
		if(this.boton != t)
		{
			if(!this.boton) {
				controladorMenus.beep();
				AudioListener.volume = 1.0f;
				AudioListener.pause = false;
			}
			else {
				AudioListener.volume = 0.0f;
				AudioListener.pause = true;
			}
			
		}
		this.boton = t;
		
		if(GUI.Button(posicionResetTargets,string.Empty, estiloResetTargets))
		{
			// Stores 1 under ReiniciarObjetivos for other code to read; nothing here clears it.
			// The beep confirms the press.
			PlayerPrefs.SetInt("ReiniciarObjetivos", 1);
			controladorMenus.beep();	
		}
		
		if(GUI.Button(posicionCreditos,string.Empty, estiloCreditos))
		{
			controladorMenus.CambiarMenu(4);
		}
	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus=cm;
	}
}
