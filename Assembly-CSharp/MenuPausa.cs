/*
 * Draws the pause overlay with two buttons. Resume calls pausar(false) and returns to menu 0, and
 * main menu starts loading the MenuPrincipal scene asynchronously. Rects come from the screen's
 * shorter and longer sides in Start.
 */
using UnityEngine;

public class MenuPausa : MonoBehaviour, IControladorMenu {

	public GUIStyle estiloBotonDespausar;
	public GUIStyle estiloBotonMainMenu;
	public GUIStyle estiloFondoPausa;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondoPausa;
	private Rect posicionBotonDespausar;
	private Rect posicionBotonMainMenu;
	
	private float dimensionMenor;
	private float dimensionMayor;
	// Use this for initialization
	void Start () 
	{
		this.dimensionMenor=Screen.width<Screen.height?Screen.width:Screen.height;
		this.dimensionMayor=Screen.width>Screen.height?Screen.width:Screen.height;
		
		this.posicionBotonDespausar=new Rect(0.25f*dimensionMayor,0.35f * dimensionMenor, dimensionMayor*0.16574219f, dimensionMenor * 0.22098958f);
		this.posicionBotonMainMenu=new Rect(0.50f*dimensionMayor,0.35f * dimensionMenor, dimensionMayor*0.16574219f, dimensionMenor * 0.22098958f);
		
		this.posicionFondoPausa=new Rect(0, .37f*dimensionMenor, dimensionMayor, 0.18098958f * dimensionMenor);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondoPausa, string.Empty, estiloFondoPausa);
		if(GUI.Button(posicionBotonDespausar,string.Empty, estiloBotonDespausar))
		{
			controladorMenus.pausar(false);
			controladorMenus.CambiarMenu(0);
		}
		if(GUI.Button(posicionBotonMainMenu,string.Empty, estiloBotonMainMenu))
		{
			// The shared cargando flag on ControladorMenus is set before the load starts, so
			// further presses while the scene loads start no second load. Every scene-loading
			// button in these menus checks the same flag.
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
