/*
 * Draws the in-flight HUD every OnGUI call. It attaches the time and survivor labels to the
 * current camera, places them at the top and bottom of its view, and writes their text. Then it
 * draws the control buttons, which call into ControladorDeJuego. Pausing swaps the controls for a
 * two-button overlay until resumed. Button rects are built once in Start from the screen's longer
 * and shorter sides.
 */
using UnityEngine;

public class GUIHud : MonoBehaviour 
{
    public GUIStyle estiloBotonAcelerar;
    public GUIStyle estiloBotonFrenar;
    public GUIStyle estiloBotonNivelador;
    public GUIStyle estiloBotonAyuda;
    public GUIStyle estiloBotonPausa;
    public GUIStyle estiloBotonVista;
    public GUIStyle estiloBotonDespausar;
    public GUIStyle estiloBotonMainMenu;
    public ControladorDeJuego controlador;
    public TextMesh textoCrono;
    public TextMesh textoSobrevivientes;

    Rect posicionBotonAcelerar;
    Rect posicionBotonFrenar;
    Rect posicionBotonNivelador;
    Rect posicionBotonAyuda;
    Rect posicionBotonPausa;
    Rect posicionBotonVista;
    Rect posicionBotonDespausar;
    Rect posicionBotonMainMenu;

    private bool pausado;

    private float dimensionMenor, dimensionMayor;
    private int i;
	// Use this for initialization
	void Start () 
	{
        // Using the longer and shorter sides keeps the layout the same in either orientation.
        dimensionMenor = (Screen.width < Screen.height) ? Screen.width : Screen.height;
        dimensionMayor = (Screen.width > Screen.height) ? Screen.width : Screen.height;
        // The six side buttons share one size: on 1024x768 both width and height come to about
        // 114.5. Left column at 1% of the longer side, right at 87%, rows at 20%, 40% and 60% of
        // the shorter side.
        posicionBotonAcelerar = new Rect(
            0.01f*dimensionMayor, 
            0.2f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        posicionBotonFrenar = new Rect(
            0.01f*dimensionMayor, 
            0.4f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        posicionBotonNivelador = new Rect(
            0.01f*dimensionMayor, 
            0.6f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        posicionBotonAyuda = new Rect(
            0.87f*dimensionMayor,
            0.2f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        posicionBotonPausa = new Rect(
            0.87f*dimensionMayor,
            0.4f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        posicionBotonVista = new Rect(
            0.87f*dimensionMayor,
            0.6f*dimensionMenor,
            dimensionMayor*(0.111816406f), 
            dimensionMenor*(0.09960938f+0.049479165f));
        // The resume and main-menu buttons sit side by side at 25% and 50% of the longer side.
        posicionBotonDespausar = new Rect(
            0.25f * dimensionMayor, 
            0.35f * dimensionMenor,
            dimensionMayor * (0.22363281f),
            dimensionMenor * (0.2981771f));
        posicionBotonMainMenu = new Rect(
            0.5f * dimensionMayor,
            0.35f * dimensionMenor,
            dimensionMayor * (0.22363281f),
            dimensionMenor * (0.2981771f));
	}

    void OnGUI()
    {
        
        Vector3 posicionHUD, posicionTexto;
        // The labels are reattached every call so they follow the view after cambiarCamara; the
        // viewport depth 1 puts them one unit in front of the camera.
        Camera cam = controlador.CamaraActual;
        posicionHUD = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.98f, 1f));
        textoCrono.transform.parent.parent = cam.transform;
        textoCrono.transform.parent.localRotation = Quaternion.identity;
        textoCrono.transform.parent.position = posicionHUD;
        posicionTexto = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 1f));
        textoSobrevivientes.transform.parent.parent = cam.transform;
        textoSobrevivientes.transform.parent.localRotation = Quaternion.identity;
        textoSobrevivientes.transform.parent.position = posicionTexto;
        // Only Minutes and Seconds are formatted, so 75.6 seconds shows as 01:15.
        System.TimeSpan t = System.TimeSpan.FromSeconds(controlador.tiempoDeJuego);
        string crono = string.Format(
            "{0:D2}:{1:D2}",
            t.Minutes,
            t.Seconds);
        textoSobrevivientes.text = "Suvivors: "+controlador.sobrevivientesRecogidos;
        textoCrono.text = "Time Left: " + crono;
        
        
        // While paused only the overlay is drawn; the return skips the drive buttons, so Acelerar
        // and Frenar are not called.
        if (pausado)
        {
            if (GUI.Button(posicionBotonDespausar, string.Empty, estiloBotonDespausar))
            {
                // Time scale is set directly here and at pause, not through
                // ControladorDeJuego.pausar, so the engine sound is not touched.
                Time.timeScale = 1f;
                pausado = false;
            }
            if (GUI.Button(posicionBotonMainMenu, string.Empty, estiloBotonMainMenu))
            {
            }
            return;
        }
        // RepeatButton reports true while held; every call where it is not held sends false, so
        // releasing stops accelerating.
        if (GUI.RepeatButton(posicionBotonAcelerar,string.Empty, estiloBotonAcelerar))
        {
            // accelerar
            controlador.Acelerar(true);
        }
        else
        {
            // quitar acelere
            controlador.Acelerar(false);
        }
        if (GUI.RepeatButton(posicionBotonFrenar,string.Empty, estiloBotonFrenar))
        {
            // frenar
            controlador.Frenar(true);
            
        }
        else
        {
            // quitar frenar
            controlador.Frenar(false);
        }
        if (GUI.Button(posicionBotonNivelador,string.Empty, estiloBotonNivelador))
        {
            // nivelar
            controlador.reiniciarEjes();
        }
        if (GUI.Button(posicionBotonAyuda,string.Empty, estiloBotonAyuda))
        {
            // ayuda
            controlador.reiniciarEjes();
        }
        // Pausing also levels the plane.
        if (GUI.Button(posicionBotonPausa,string.Empty, estiloBotonPausa))
        {
            // pausar
            Time.timeScale = 0f;
            pausado = true;
            controlador.reiniciarEjes();
        }
        if (GUI.Button(posicionBotonVista,string.Empty, estiloBotonVista))
        {
            // cambiar vista
            controlador.cambiarCamara();
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
      
		
	}
}
