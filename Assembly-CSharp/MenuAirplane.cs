/*
 * Purchases and upgrades screen: background, logo, two buttons and a bottom back bar.
 * ControladorMenus calls dibujarGUI while this is the active menu, and the back bar switches it to
 * menu 0.
 */
using UnityEngine;

public class MenuAirplane : MonoBehaviour, IControladorMenu 
{
	public GUIStyle estiloFondo;
	public GUIStyle estiloLogo;
	public GUIStyle estiloBackBar;
	public GUIStyle estiloPurchase;
	public GUIStyle estiloUpgrades;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondo;
	private Rect posicionLogo;
	private Rect posicionBackBar;
	private Rect posicionPurchase;
	private Rect posicionUpgrades;
	
	// Use this for initialization
	void Start () 
	{
		// Unlike the credits menu, these rects use the raw screen width and height.
		posicionFondo = new Rect(0,0,Screen.width,Screen.height);
		posicionLogo = new Rect(0,0,Screen.width,Screen.height*(0.5f));
		// The back bar fills the bottom strip: on a 768-high screen it starts near y 695 and is
		// about 73 tall.
		posicionBackBar = new Rect(0,Screen.height*(0.90494794f),Screen.width,Screen.height*(0.095052086f));
		posicionPurchase = new Rect(Screen.width*(0.3f),Screen.height*(0.57f),Screen.width*(0.17236328f),Screen.height*(0.2298177f));
		posicionUpgrades = new Rect(Screen.width*(0.54f),Screen.height*(0.57f),Screen.width*(0.17236328f),Screen.height*(0.2298177f));
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo,string.Empty,estiloFondo);
		GUI.Box(posicionLogo,string.Empty,estiloLogo);
		GUI.Button(posicionPurchase,string.Empty,estiloPurchase);
		GUI.Button(posicionUpgrades,string.Empty,estiloUpgrades);
		if(GUI.Button(posicionBackBar,string.Empty,estiloBackBar))
		{
			controladorMenus.CambiarMenu(0);
		}
	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus = cm;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
