/*
 * Blows up the plane through ControladorDeJuego when its trigger enters a collider whose layer is
 * in capas; the default mask 1<<1 selects layer 1.
 */
using UnityEngine;

public class DetectarColision : MonoBehaviour 
{
	public ControladorDeJuego controlador;
	
	/* Capas que mataran al jugador */
	public LayerMask capas = 1<<1;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("BUUM");
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// A collider on layer 1 gives bit 2; a nonzero AND with the mask means that layer is
		// deadly.
		int objectLayerMask = 1 << hit.gameObject.layer;
		if((capas.value & objectLayerMask) > 0)
		{
			controlador.Explotar();
			Debug.Log("BUUM");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
