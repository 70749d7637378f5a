/*
 * Credits screen: a background, a title band and a text area, with a back bar along the bottom.
 * ControladorMenus calls dibujarGUI while this menu is active, and the back bar sends it to menu
 * 2. Rects come from the longer and shorter screen sides.
 */
using UnityEngine;

public class MenuCreditos : MonoBehaviour, IControladorMenu 
{
	public GUIStyle estiloFondo;
	public GUIStyle estiloBackBar;
	public GUIStyle estiloTitulo;
	public GUIStyle estiloTexto;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondo;
	private Rect posicionTitulo;
	private Rect posicionBackBar;
	private Rect posicionTexto;
	
	private float dimensionMenor,dimensionMayor;
	
	// Use this for initialization
	void Start () 
	{
		dimensionMenor = (Screen.width < Screen.height)?Screen.width:Screen.height;
		dimensionMayor = (Screen.width > Screen.height)?Screen.width:Screen.height;
		
		posicionFondo = new Rect(0,0,dimensionMayor,dimensionMenor);
		// The back bar takes the bottom 9.5% of the shorter side; on 768 it starts near y 695.
		posicionBackBar = new Rect(0,dimensionMenor*(0.90494794f),dimensionMayor,dimensionMenor*(0.095052086f));
		posicionTitulo = new Rect(0,0,dimensionMayor,dimensionMenor*(0.205729167f));
		// The text area starts at 15%, inside the 20.6% title band, so the two overlap.
		posicionTexto = new Rect(0,dimensionMenor*(0.15f),dimensionMayor,dimensionMenor*(0.7825520833f));
	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus = cm;
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo,string.Empty,estiloFondo);
		GUI.Box(posicionTitulo,string.Empty,estiloTitulo);
		GUI.Box(posicionTexto,string.Empty,estiloTexto);
		if(GUI.Button(posicionBackBar,string.Empty,estiloBackBar))
		{
			controladorMenus.CambiarMenu(2);
		}
	}
}
