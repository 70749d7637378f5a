/*
 * Draws the main menu and routes its buttons through the ControladorMenus given by
 * establecerControlador. Play loads the VueloAndroid scene and Options switches to menu 2. Start
 * lays out rects for more buttons and icons, while dibujarGUI draws only the background, logo,
 * Play and Options.
 */
using UnityEngine;

public class MenuPrincipal : MonoBehaviour, IControladorMenu {

	public GUIStyle estiloFondo;
	public GUIStyle estiloLogo;
	public GUIStyle estiloPlay;
	public GUIStyle estiloOptions;
	public GUIStyle estiloGameCenter;
	public GUIStyle estiloUpgrade;
	public GUIStyle estiloAirplanes;
	public GUIStyle estiloBarraMoreGames;
	public GUIStyle estiloFacebook;
	public GUIStyle estiloTwiter;
	
	
	private Rect posicionFondo;
	private Rect posicionLogo;
	private Rect posicionPlay;
	private Rect posicionOptions;
	private Rect posicionGameCenter;
	private Rect posicionUpgrade;
	private Rect posicionAirplanes;
	private Rect posicionBarraMoreGames;
	private Rect posicionFacebook;
	private Rect posicionTwiter;
	
	private ControladorMenus controladorMenus;
	
	private float dimensionMenor;
	private float dimensionMayor;
	// Use this for initialization
	void Start () 
	{
		// Using the shorter and longer sides rather than width and height keeps the landscape
		// layout even if the screen reports portrait dimensions. For 480x800, the longer side of
		// 800 still spans the background width.
		this.dimensionMenor=Screen.width<Screen.height?Screen.width:Screen.height;
		this.dimensionMayor=Screen.width>Screen.height?Screen.width:Screen.height;
		
     	this.posicionFondo = new Rect(0, 0, dimensionMayor, dimensionMenor);
		this.posicionLogo = new Rect(0, 0, dimensionMayor, dimensionMenor * 0.5f);
		this.posicionBarraMoreGames = new Rect(0, 0.90494794f* dimensionMenor, dimensionMayor, 0.095052086f * dimensionMenor);
		
		// The five main buttons sit in one row at 0.57 of the shorter side, spaced 0.18 of the
		// longer side apart. On an 800x480 screen, Play starts at x 48, y about 274, and is about
		// 138 by 110.
		this.posicionPlay=new Rect(0.06f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionOptions=new Rect(0.24f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionGameCenter=new Rect(0.42f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionUpgrade=new Rect(0.60f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionAirplanes=new Rect(0.78f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		
		this.posicionFacebook=new Rect(0.71f*dimensionMayor, .85f * dimensionMenor, dimensionMayor*0.08154297f, dimensionMenor * 0.10872396f);
		this.posicionTwiter=new Rect(0.22f*dimensionMayor, .85f * dimensionMenor,dimensionMayor*0.08154297f, dimensionMenor * 0.10872396f);
		
		
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo, string.Empty, estiloFondo);
		GUI.Box(posicionLogo,string.Empty, estiloLogo);
		if(GUI.Button(posicionPlay,string.Empty, estiloPlay))
		{
			if(!controladorMenus.cargando){
				controladorMenus.cargando = true;
				Application.LoadLevelAsync("VueloAndroid");
			}
		}
		if(GUI.Button(posicionOptions,string.Empty, estiloOptions))
		{
			// Options stays locked once a scene load has begun, so the menu cannot switch while
			// cargando is true.
			if(!controladorMenus.cargando)
				controladorMenus.CambiarMenu(2);
		}
		
		
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus=cm;
	}
}
