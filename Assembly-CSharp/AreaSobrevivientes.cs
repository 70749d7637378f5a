/*
 * Places survivor objects at random spots around the area and remembers in PlayerPrefs which ones
 * were already picked up. SpawnSobrevivientes has to run before the rest: it takes the plane pivot
 * from the controller and creates the survivors. It also hooks each survivor to the plane's
 * landing and takeoff events. sobrevivienteRecogido counts pickups down, hides the arrow when none
 * remain, saves each pickup and reports it to the controller. ReiniciarArea destroys the current
 * survivors and spawns them again with that report switched off.
 */
using UnityEngine;

public class AreaSobrevivientes : MonoBehaviour, IActivadoPorTrigger {

	public Transform flecha;
	public float cercaniaAvion = 20;
	public float radioDistribucionSobrevivientes = 10;
	public NavegadorAvion avion;
	
	private PosicionadorAvion posNaveJ; // pivote de avion
	public GameObject [] prefabSobrevivientes;
	public ControladorDeJuego controlador;
	public float velocidadSobrevivientes = 10.0f;
	public int cantidadSobrevivientes = 10;
	private ControladorSobreviviente [] sobrevivientes;
	
	private Transform tAvion;
	
	private int sobrevivientesPendientes;
	private bool reiniciando; // al reiniciar, los ya recogidos ya se contaron en el controlador
	
	// Use this for initialization
	void Start () {
	}
	
	void Awake()
	{
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position,cercaniaAvion);
	}
	
	public void Activar()
	{
		enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// tAvion is only set by SpawnSobrevivientes, so this check needs that call first. Once the
		// stopped, landed plane is within cercaniaAvion, the area switches itself off until
		// Activar.
		if(avion !=null && avion.enPiso && avion.detenido &&  Vector3.Distance(transform.position,tAvion.position)<cercaniaAvion)
		{
			enabled = false;
		}
	}
	
	#region IActivadoPorTrigger implementation
	public Transform objetivoSobreviviente 
	{
		get 
		{
			if(avion !=null && avion.enPiso && avion.detenido &&  Vector3.Distance(transform.position,tAvion.position)<cercaniaAvion)
				return posNaveJ.transform;
			else
				return null;
		}
	}
	
	public void ReiniciarArea() {
		Debug.Log("area sobrevivientes");
		if(sobrevivientes != null)
		{
			for(int i = 0; i < cantidadSobrevivientes; i++)
			{
				// Slots that were stored as collected at spawn time were never filled, so they are
				// null here.
				if(sobrevivientes[i] != null)
				{
					// The survivor is unhooked before it is destroyed, so the plane's events no
					// longer reach the removed object.
					avion.AvionHaAterrizado -= sobrevivientes[i].AvionAterriza;
					avion.AvionHaDespegado -= sobrevivientes[i].AvionDespega;
					GameObject.Destroy(sobrevivientes[i].gameObject);
				}
			}
			sobrevivientes = null;  
			reiniciando = true;
			SpawnSobrevivientes();
			reiniciando = false;
		}
	}
	
	public void SpawnSobrevivientes()
	{
		// A second call does nothing while survivors exist; ReiniciarArea clears the array first.
		if(sobrevivientes == null)
		{
			posNaveJ = controlador.nave;
			tAvion=posNaveJ.transform;
			sobrevivientes = new ControladorSobreviviente[cantidadSobrevivientes];
			sobrevivientesPendientes = cantidadSobrevivientes;
			flecha.gameObject.active = true;
			
			int iReiniciar = PlayerPrefs.GetInt("ReiniciarObjetivos", 0);
			
			for(int i = 0; i< cantidadSobrevivientes;i++ )
			{
				// The spread is a square, not a circle. With a radius of 8, x and z each land
				// within 8 of the area's centre, and the height stays the same.
				Vector3 posicion = new Vector3(transform.position.x + Random.Range(-radioDistribucionSobrevivientes, radioDistribucionSobrevivientes),transform.position.y,transform.position.z + Random.Range(-radioDistribucionSobrevivientes, radioDistribucionSobrevivientes));
				
				Quaternion rotacion = Quaternion.Euler(0,Random.Range(0,360),0);
				
				// For an area named AreaA, slot 2 gives SobrevivienteAreaA_2. This key is also the
				// object's name, which sobrevivienteRecogido uses to store 1.
				string playerPref = "Sobreviviente" + name + "_" + (i);
				
				int iPref = PlayerPrefs.GetInt(playerPref, 0);
				
				// When ReiniciarObjetivos is 1, every slot respawns. Otherwise a stored 1 counts
				// the slot as collected right away through sobrevivienteRecogido(null).
				if(iPref == 0 || iReiniciar == 1)
				{
					
					GameObject go = (GameObject)Instantiate(prefabSobrevivientes[Random.Range(0,prefabSobrevivientes.Length)],posicion, rotacion);
					go.layer = 11; //sobrevivientes
					go.name = playerPref;
					ControladorSobreviviente cSob = go.GetComponent<ControladorSobreviviente>();
					cSob.controlador = controlador;
					avion.AvionHaAterrizado += cSob.AvionAterriza;
					avion.AvionHaDespegado += cSob.AvionDespega;
					cSob.area = this;
					sobrevivientes[i] = cSob;
					
					/// Para guardar los sobrevivientes que no se han completado!
					PlayerPrefs.SetInt(playerPref, 0);
				}
				else
				{
					sobrevivienteRecogido(null);
					
				}
			}
			
		}
	}
	
	public void sobrevivienteRecogido(ControladorSobreviviente cs)
	{
		sobrevivientesPendientes --;
		if(sobrevivientesPendientes <= 0)
		{
			flecha.gameObject.active = false;
		}
		
		if(cs != null)
		{
			PlayerPrefs.SetInt(cs.gameObject.name, 1);
			avion.AvionHaAterrizado -= cs.AvionAterriza;
			avion.AvionHaDespegado -= cs.AvionDespega;	
		}
		
		if(!reiniciando)
			controlador.sobrevivienteRecogido();
	}
	
	#endregion
}
