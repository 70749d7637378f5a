/*
 * Implements IControladorMenu so ControladorMenus can hold it in its menu list and hand it a
 * reference through establecerControlador.
 */
using UnityEngine;

public class MenuBuy : MonoBehaviour, IControladorMenu 
{
	public GUIStyle estiloFondo;
	public GUIStyle estiloPurchaseBar;
	public GUIStyle estiloBotonBuy;
	public GUIStyle estiloBotonBack;
	
	private ControladorMenus controladorMenus;
	
	private Rect posicionFondo;
	private Rect posicionPurchaseBar;
	private Rect posicionBotonBuy;
	private Rect posicionBotonBack;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void dibujarGUI()
	{
		
	}
	
	/// <summary>
	/// Called once by ControladorMenus.Start for every menu in its list.
	/// </summary>
	public void establecerControlador(ControladorMenus cm)
	{
		controladorMenus = cm;
	}
}
