using UnityEngine;

public class LanzadorAvionDestruido : MonoBehaviour {
	
	public Rigidbody avion;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void lanzar(Vector3 velocidad)
	{
		avion.velocity = velocidad;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
