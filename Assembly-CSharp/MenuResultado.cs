/*
 * Draws the end-of-round screen from the state in ControladorDeJuego: a results bar, a win or
 * game-over banner, and buttons that reload VueloAndroid or go back to MenuPrincipal. Both banners
 * share one rect, and only one of them is drawn per pass.
 */
using UnityEngine;

public class MenuResultado : MonoBehaviour, IControladorMenu {
	
	public GUIStyle estiloFondo;
	public GUIStyle estiloTryAgain;
	public GUIStyle estiloMainMenu;
	public GUIStyle estiloResultsBar;
	public GUIStyle estiloGameOver;
	public GUIStyle estiloWin;
	
	/// <summary>
	/// This field is read only in dibujarGUI, and nothing here assigns it.
	/// </summary>
	public ControladorDeJuego cdj;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondo;
	private Rect posicionTryAgain;
	private Rect posicionMainMenu;
	private Rect posicionResultsBar;
	private Rect posicionGameOver;
	private Rect posicionWin;
	
	
	
	private float dimensionMenor;
	private float dimensionMayor;
	// Use this for initialization
	void Start () 
	{
		this.dimensionMenor=Screen.width<Screen.height?Screen.width:Screen.height;
		this.dimensionMayor=Screen.width>Screen.height?Screen.width:Screen.height;
		
     	this.posicionFondo = new Rect(0, 0, dimensionMayor, dimensionMenor);
		this.posicionTryAgain=new Rect(0.25f*dimensionMayor,0.65f *dimensionMenor, dimensionMayor*0.16574219f, dimensionMenor * 0.22098958f);
		this.posicionMainMenu=new Rect(0.6f*dimensionMayor,0.65f *dimensionMenor, dimensionMayor*0.16574219f, dimensionMenor * 0.22098958f);
		this.posicionGameOver=new Rect(0, .3f*dimensionMenor, dimensionMayor, 0.18098958f * dimensionMenor);
		this.posicionWin=new Rect(0, .3f*dimensionMenor, dimensionMayor, 0.18098958f * dimensionMenor);
		this.posicionResultsBar = new Rect(0, 0, dimensionMayor, 0.20572917f * dimensionMenor);

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo, string.Empty, estiloFondo);
		GUI.Box(posicionResultsBar, string.Empty, estiloResultsBar);
		
		// A win needs every survivor collected and debePerder false. With 5 of 5 and debePerder
		// false the win banner shows; 5 of 5 with debePerder true, or 3 of 5, shows game over.
		if(cdj.sobrevivientesRecogidos == cdj.sobrevivientesPorRecoger && !cdj.debePerder)
			GUI.Box(posicionWin, string.Empty, estiloWin);
		else
			GUI.Box(posicionGameOver, string.Empty, estiloGameOver);
		if(GUI.Button(posicionTryAgain,string.Empty, estiloTryAgain))
		{
			// Both buttons share the cargando guard, so once either is pressed neither can start
			// another load.
			if(!controladorMenus.cargando){
				controladorMenus.cargando = true;
				Application.LoadLevelAsync("VueloAndroid");
				}
		}
		if(GUI.Button(posicionMainMenu,string.Empty, estiloMainMenu))
		{
			if(!controladorMenus.cargando){
				controladorMenus.cargando = true;
				Application.LoadLevelAsync("MenuPrincipal");
			}
		}

	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus=cm;
	}
}
