/*
 * Holds the menu screens, hands each one this controller, and draws the active one on every OnGUI
 * call. The loading overlay is drawn on top while cargando is set. CambiarMenu switches menus,
 * clears loading and plays a back sound for menu 0 and a select sound otherwise.
 */
using UnityEngine;

public class ControladorMenus : MonoBehaviour
{
    public MonoBehaviour[] menus;
    private IControladorMenu[] controladores;
    public int menuActivo;
	
	public AudioClip audioSeleccion;
	public AudioClip audioVolver;
	
	private AudioSource aus;
	
	public GUICargandoCS cargador;
	private bool precarga;
    
	public bool cargando
	{
		get { return precarga; }
		set { precarga = value; }
	}
	
	public ControladorDeJuego controlador;

	
	// Use this for initialization
	void Start () 
	{
		aus = GetComponent<AudioSource>();
        controladores = new IControladorMenu[menus.Length];
        int i = 0;
        
        foreach(MonoBehaviour m in menus)
        {
            // Each entry must carry an IControladorMenu; its index in menus is the number
            // CambiarMenu takes.
            IControladorMenu controladorMenu = m.GetComponent(typeof(IControladorMenu)) as IControladorMenu;
            controladorMenu.establecerControlador(this);
            controladores[i] = controladorMenu;
            i++;
        }
        // The menuActivo set before Start chooses the first menu drawn.
        controladorActual = controladores[menuActivo];
	}
	
	public void pausar(bool pausar)
	{
		controlador.pausar(pausar);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void beep()
	{
		aus.PlayOneShot(audioSeleccion);
	}
	
	IControladorMenu controladorActual;
	
	void OnGUI()
	{
        controladorActual.dibujarGUI();
		// Drawn after the menu so the overlay covers it.
		if(precarga)
		{
			cargador.dibujar();
		}
	}
	
	public void CambiarMenu(int menu)
	{
		// Asking for the active menu returns early, with no sound and loading left as it was.
		if(menu == menuActivo) return;
		
		precarga = false;
		menuActivo = menu;

		controladorActual = controladores[menuActivo];
		if(menuActivo == 0)
		{
			aus.PlayOneShot(audioVolver);
		}
		else
		{
			aus.PlayOneShot(audioSeleccion);
		}
	}
}
