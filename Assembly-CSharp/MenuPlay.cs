/*
 * Draws the play-mode screen: background, logo, a collect-mode button that loads the VueloAndroid
 * scene, and a back bar returning to menu 0. Positions are computed once in Start from the shorter
 * and longer screen sides, so a later change in resolution or orientation leaves them as they
 * were.
 */
using UnityEngine;

public class MenuPlay : MonoBehaviour, IControladorMenu {

	public GUIStyle estiloFondo;
	public GUIStyle estiloLogo;
	public GUIStyle estiloFreeFlight;
	public GUIStyle estiloCollectMode;
	public GUIStyle estiloBackBar;
	
	private Rect posicionFondo;
	private Rect posicionLogo;
	private Rect posicionFreeFlight;
	private Rect posicionCollectMode;
	private Rect posicionBackBar;
	
	private ControladorMenus controladorMenus;
	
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
		// Both mode buttons share one size and one row; only their x offsets differ, at 0.30 and
		// 0.54 of the longer side.
		this.posicionFreeFlight=new Rect(0.30f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);
		this.posicionCollectMode=new Rect(0.54f*dimensionMayor, .57f * dimensionMenor, dimensionMayor*0.17236328f, dimensionMenor * 0.2298177f);

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void dibujarGUI()
	{
		GUI.Box(posicionFondo, string.Empty, estiloFondo);
		GUI.Box(posicionLogo,string.Empty, estiloLogo);
		if(GUI.Button(posicionCollectMode,string.Empty, estiloCollectMode))
		{
			// Guarded by cargando like the other load buttons. The first press sets it and starts
			// LoadLevelAsync, and later presses do nothing while it stays true.
			if(!controladorMenus.cargando){
				controladorMenus.cargando = true;
			Application.LoadLevelAsync("VueloAndroid");
			}
		}
		if(GUI.Button(posicionBackBar,string.Empty, estiloBackBar))
		{
			controladorMenus.CambiarMenu(0);
		}
	
	}
	
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus=cm;
	}
}
