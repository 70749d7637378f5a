/*
 * Draws the loading overlay, a styled box with the current frame from AnimadorGUITexture on top;
 * ControladorMenus calls dibujar from its OnGUI while loading. Rects are sized from the screen's
 * longer and shorter sides.
 */
using UnityEngine;

public class GUICargandoCS : MonoBehaviour 
{
	public GUIStyle fondoCargando;
	private Rect dimensionesCargando;
	private Rect dimensionesSpinner;
	private bool cargando;
	private AnimadorGUITexture animadorTextura;
	private float dimensionMenor,dimensionMayor;
	
	public bool estaCargando()
	{
		return cargando;
	}
	
	public void dibujar()
	{
		GUI.Box(dimensionesCargando,string.Empty,fondoCargando);
		GUI.DrawTexture(dimensionesSpinner,animadorTextura.obtenerTextura());
	}
	
	// Use this for initialization
	void Start () 
	{
		dimensionMenor = (Screen.width < Screen.height)?Screen.width:Screen.height;
		dimensionMayor = (Screen.width > Screen.height)?Screen.width:Screen.height;

		animadorTextura = GetComponent<AnimadorGUITexture>();
		// On a 1024x768 screen the spinner lands at x 488, y about 344.6, size 48 by 48.
		dimensionesSpinner = new Rect(
			dimensionMayor*(0.4765625f),
			dimensionMenor*(0.44875f),
			dimensionMayor*(0.046875f),
			dimensionMenor*(0.0625f)
		);
		// The box is drawn first in dibujar, so the spinner sits on top of it.
		dimensionesCargando = new Rect(
			dimensionMayor*(0.38085938f),
			dimensionMenor*(0.4153646f),
			dimensionMayor*(0.23828125f),
			dimensionMenor*(0.16927083f)
		);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
