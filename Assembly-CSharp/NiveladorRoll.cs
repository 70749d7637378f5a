using UnityEngine;

public class NiveladorRoll : MonoBehaviour {
	
	public Vector3 rayoIzquierdo;
	public Vector3 rayoDerecho;
	
	public LayerMask capaImpacto;
	
	private Vector3 contactoIzquierdo;
	private Vector3 contactoDerecho;
	
	private float alturaBusquedaTerreno = 2000;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnDrawGizmos(){

		contactoIzquierdo = transform.position + transform.rotation*rayoIzquierdo;//calcula la posición del rayo izquierdo, en la posición del avión
		contactoDerecho = transform.position + transform.rotation*rayoDerecho;//calcula el rayo derecho, en la posición del avión
		
		Gizmos.color = Color.white;//el color de las esferas será blanco
		
		Gizmos.DrawWireSphere(contactoIzquierdo,.5f); //dibuja un wire sphere en el rayo izquierdo
		
		Gizmos.DrawWireSphere(contactoDerecho,.5f);//dibuja un wire sphere en el rayo derecho
		
		Gizmos.DrawLine(transform.position, transform.position - Vector3.up*alturaBusquedaTerreno);//dibuja una recta desde la posición del avión hacia la altura máxima de comprobación
		
	}
	
	// la idea es nivenlar los extremos, actualizando la posición de los mismos de forma que ambos son el contacto izquierda/derecha
	public Vector3 nivelar(){
		//actualiza la posición del rayo izquierdo y derecho
		contactoIzquierdo = transform.position + transform.rotation*rayoIzquierdo;
		contactoDerecho = transform.position + transform.rotation*rayoDerecho;
		
		
		RaycastHit impactoIzquierdo;//comprobar el terreno a la izquierda
		RaycastHit impactoDerecho;//para comprobar el terreno a la derecha
		
		Vector3 delta = Vector3.up*alturaBusquedaTerreno/2;//para aumentar valor de terreno al que apuntar
		
		int maximoIntentos = 100;
		bool comprobado = false;
		while(maximoIntentos>0 && (!comprobado)){
			if(Physics.Raycast(contactoIzquierdo, -transform.up, out impactoIzquierdo, alturaBusquedaTerreno, capaImpacto)){
				if(Physics.Raycast(contactoDerecho, -transform.up, out impactoDerecho, alturaBusquedaTerreno, capaImpacto)){
					return impactoDerecho.point - impactoIzquierdo.point;
				}else{
					maximoIntentos--;
					contactoDerecho+= delta;
				}
			}else{
				maximoIntentos--;
				contactoIzquierdo+= delta;
			}
		}
		
		
		return Vector3.zero;		
	}
	//devuelve la altura relativa que supone el roll del avión, de forma que si el valor es positivo, será para incrementar la altura en la izquierda,
	//si es negativo lo será la derecha, disminuyendo o incrementando según necesidad
	public float diferenciaAlas(){
		contactoIzquierdo = transform.position + transform.rotation*rayoIzquierdo;
		contactoDerecho = transform.position + transform.rotation*rayoDerecho;
		
		return contactoIzquierdo.y - contactoDerecho.y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
