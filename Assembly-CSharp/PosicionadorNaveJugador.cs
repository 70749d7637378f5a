using System;
using UnityEngine;

public class PosicionadorNaveJugador : MonoBehaviour 
{
	
	//variables vinculadas a la nave del jugador/avión
	public NavegadorAvion navegadorDeJugador;//el navegador
	public Vector3 rayoTrasero;//rayo trasero
	public Vector3 rayoDelantero;//rayo delantero
	
	private Vector3 posicionTrasera;//posición trasera
	private Vector3 posicionDelantera;//posición delantera
	
	public LayerMask capaImpacto;//indica la capa de impacto
	public LayerMask capaProximidadAdelante;
	public AudioClip audioLanding;//audio para aterrizaje
	
	private Transform estaTransformacion;
	private Transform transformacionNavegador;
	
	//constantes
	public  float alturaBusquedaTerreno = 20;
	
	public float distanciaDeSeguimiento = 20;//distancia a la que debe seguir la cámara
	public float maxDistanciaSeguimiento = 40;//máxima distancia de seguimiento
	public float minDistanciaSeguimiento = 15;//mínima
	public float distanciaActual ;//distancia actual
	public float radioGiroVertical = 10;//valor usado para permitir giros vericales
	public float radioGiroHorizontal = 10;//valor usdao para permitir giros horizontales
	
	public bool enPiso;//verdadero sólo si la cámara está sobre el suelo
	public bool ajustarATerreno;//verdadero sólo cuando el posicionador debe ceñirse al terreno para impedir que el avión se estrelle
	public int minY;//altura mínima de seguimiento
	
	private Vector3 suavizadoMovimiento  = Vector3.zero;
	
	public bool enProximidad;
	private Vector3 rayoProximidad;
	
	private Vector3 adelante;//frente/avance del avión en el plano horizontal
	
	private Quaternion rotacionSinRoll;
	private Quaternion rDestino;
	
	private CharacterController chController; 
	private CollisionFlags indicadoresDeColision = CollisionFlags.None;
	public int altoMinimo{
		get{ return minY; }
		set{ minY = value; }
	}
	public bool estaEnPiso{ get{ return enPiso; } }
	
	public bool ajustarseATerreno{
		get{ return ajustarATerreno; }
		set{ 
			if(!ajustarATerreno && value){
				navegadorDeJugador.SeguirAvionEnPiso(true);
			}
			
			ajustarATerreno= value; 
		}
	}
	
	public bool estaEnTierra{ get{ return((indicadoresDeColision & CollisionFlags.Below)!=0); } }
	#region iniciadores
	
	// Use this for initialization
	public void Start () 
	{
		estaTransformacion = transform;
		transformacionNavegador = navegadorDeJugador.transform;
		
		distanciaActual = distanciaDeSeguimiento;
		
		chController = GetComponent<CharacterController>();
	}
	
	public void Explotar(){
		
	}
	
	public void Reiniciar(){//cuando se llame a esto, se desliga el ajuste al terreno
		ajustarseATerreno = false;
		enPiso = false;
	}
	#endregion
	#region métodos
	public void OnDrawGizmos(){//dibuja unas esferas para observar visualmente cómo calculamos la posición de los rayos
		if(estaTransformacion)
			posicionTrasera = estaTransformacion.position + estaTransformacion.rotation*rayoTrasero;//calcula la posición del rayo trasero, en la posición del avión
		if(estaTransformacion)
			posicionDelantera = estaTransformacion.position + estaTransformacion.rotation*rayoDelantero;//calcula el rayo delantero, en la posición del avión
		
		Gizmos.color = Color.white;//el color de las esferas será blanco
		
		Gizmos.DrawWireSphere(posicionTrasera,3); //dibuja un wire sphere en el rayo trasero
		
		Gizmos.DrawWireSphere(posicionDelantera,3);//dibuja un wire sphere en el rayo delantero
		
		if(estaTransformacion)
			Gizmos.DrawLine(estaTransformacion.position, estaTransformacion.position - Vector3.up*9);//dibuja una recta desde la posición del avión hacia la altura máxima de comprobación
		
	}
	
	Vector3 alinearConTerreno(){
		//actualiza la posición del rayo trasero y delantero
		posicionTrasera = estaTransformacion.position + estaTransformacion.rotation*rayoTrasero;
		posicionDelantera = estaTransformacion.position + estaTransformacion.rotation*rayoDelantero;
		
		
		//para adelante
		Vector3 adelante = Vector3.zero;//vector resultante que indica la inclinación del terreno
		
		RaycastHit impactTrasero;//para comprobar el terreno detrás
		RaycastHit impactDelantero;//para comprobar el terreno delante
		
		Vector3 delta = Vector3.up*alturaBusquedaTerreno/2;//para aumentar valor de terreno al que apuntar
		int intentosMax = 100;
		bool comprobado = false;
		while(intentosMax>0&& !comprobado){//bucle necesario para comprobar si ambos rayos (trasero y delantero) encuentran colisión
			//lanzamos los rayos
			if(Physics.Raycast(posicionTrasera, -estaTransformacion.up, out impactTrasero,30, capaImpacto)){//lanzamos el rayo hacia abajo, del avión
				if(Physics.Raycast(posicionDelantera, -estaTransformacion.up, out impactDelantero,30, capaImpacto)){//lanzamos también el rayo delantero
					adelante = impactDelantero.point - impactTrasero.point;//si ambos aciertan, calculamos el vector adelante
					estaTransformacion.forward = adelante;//indicamos que se oriente correctamente al otro terreno
					comprobado = true;//debido a que se cumple esto, salimos del bucle
				}else
					posicionDelantera+=delta;//si no acierta, aumenta un valor para intentarlo de nuevo
			}else
				posicionTrasera+=delta;//si no acierta el trasero, aumenta un valor para intentarlo de nuevo
			intentosMax--;
		}
		
		
		return adelante;
	}
	
	public Vector3 posicionarSobreTerreno(){
		//actualiza la posición del rayo trasero y delantero
		posicionTrasera = estaTransformacion.position + estaTransformacion.rotation*rayoTrasero;
		posicionDelantera = estaTransformacion.position + estaTransformacion.rotation*rayoDelantero;
		
		
		//para adelante
		Vector3 adelante = Vector3.zero;//vector resultante que indica la inclinación del terreno
		
		RaycastHit impactTrasero;//para comprobar el terreno detrás
		RaycastHit impactDelantero;//para comprobar el terreno delante
		
		Vector3 delta = Vector3.up*alturaBusquedaTerreno/2;//para aumentar valor de terreno al que apuntar
		int intentosMax = 100;
		bool comprobado = false;
		while(intentosMax>0&& !comprobado){//bucle necesario para comprobar si ambos rayos (trasero y delantero) encuentran colisión
			//lanzamos los rayos
			if(Physics.Raycast(posicionTrasera, -estaTransformacion.up, out impactTrasero,30, capaImpacto)){//lanzamos el rayo hacia abajo, del avión
				if(Physics.Raycast(posicionDelantera, -estaTransformacion.up, out impactDelantero,30, capaImpacto)){//lanzamos también el rayo delantero
					adelante = impactDelantero.point - impactTrasero.point;//si ambos aciertan, calculamos el vector adelante
					comprobado = true;//debido a que se cumple esto, salimos del bucle
				}else
					posicionDelantera+=delta;//si no acierta, aumenta un valor para intentarlo de nuevo
			}else
				posicionTrasera+=delta;//si no acierta el trasero, aumenta un valor para intentarlo de nuevo
			intentosMax--;
		}
		
		RaycastHit impactoNave;
		Vector3 posicionCalculo = estaTransformacion.position;
		comprobado = false;
		intentosMax = 100;
		//comprobamos la posición del avión respecto al terreno
		while(intentosMax>0 && (!comprobado)){
			if(Physics.Raycast(posicionCalculo, -Vector3.up, out impactoNave, alturaBusquedaTerreno, capaImpacto)){
				Vector3 posicionComprobacion = impactoNave.point + estaTransformacion.up*7.3f;
				if(estaTransformacion.position.y<posicionComprobacion.y){
				}
				comprobado = true;
			}else{
				intentosMax--;
				posicionCalculo+= delta;
			}
		}		
		
		
		
		return adelante;
	}
	
	
	
	public float AlturaTerreno(){
		bool comprobado = false;
		
		RaycastHit impactoNave;
		Vector3 posicionCalculo = estaTransformacion.position;
		comprobado = false;
		int intentosMax = 100;
		Vector3 posicionComprobacion = Vector3.zero;
		Vector3 delta = Vector3.up*alturaBusquedaTerreno/2;//para aumentar valor de terreno al que apuntar
		//calculamos la altura del terreno bajo el avión
		while(intentosMax>0 && (!comprobado)){
			if(Physics.Raycast(posicionCalculo, -Vector3.up, out impactoNave, alturaBusquedaTerreno, capaImpacto)){
				posicionComprobacion = impactoNave.point + estaTransformacion.up*7.3f;
				if(estaTransformacion.position.y<posicionComprobacion.y){
				}
				comprobado = true;
			}else{
				intentosMax--;
				posicionCalculo+= delta;
			}
		}
		
		return posicionComprobacion.y;
	}
	
	#endregion
	#region actualizaciones
	
	public void Update(){
		
		Vector3 posicionAvion = estaTransformacion.position;//obtenemos la posición del transform del avión
		
		//lanzamos un rayo que simplemente indique hacia dónde apunta el avión
		Debug.DrawRay(posicionAvion,  -estaTransformacion.up,Color.red);
		
		//lanzamos un rayo desde la posición del avión que indique si estamos próximos al terreno o no
		RaycastHit impacto;
			if(Physics.Raycast(posicionAvion, -estaTransformacion.up, out impacto ,9, capaImpacto)){//lanzamos el raycast para comprobar si se detecta colisión con el terreno
				
				if(!enPiso){
					audio.PlayOneShot(audioLanding);
				}
				enPiso = true;
				
				navegadorDeJugador.SeguirAvionEnPiso( true );
			}else{//si no, quiere decir que no estamos tocando el suelo
				enPiso = false;
				ajustarATerreno = false;
				navegadorDeJugador.SeguirAvionEnPiso( false );
			}
		
		
		rayoProximidad = navegadorDeJugador.direccionAvance*Vector3.forward*30;
		rayoProximidad+= -estaTransformacion.up*20;
		Debug.DrawLine(posicionAvion, posicionAvion+ rayoProximidad,Color.blue);
		
		if(Physics.Raycast(posicionAvion,rayoProximidad , out impacto ,30, capaProximidadAdelante)){//lanzamos el raycast para comprobar si se detecta colisión con el terreno
				enProximidad = true;
		}else{
			//Si no está cerca de nada entonces declaramos falso
			enProximidad = false;	
		}
		
	}
	

	public void LateUpdate () 
	{
				if(enProximidad && (!ajustarATerreno)){
					rotacionSinRoll = Quaternion.Lerp(rotacionSinRoll, navegadorDeJugador.direccionAvance * Quaternion.Euler(-30,0,0), Time.deltaTime*2);
				}else{//calculamos la rotación del avión sin roll
					try{
								if(Time.deltaTime>0f){
									rotacionSinRoll = Quaternion.Lerp(rotacionSinRoll, navegadorDeJugador.direccionAvance, Time.deltaTime*10);
								}
					}catch(Exception e){
						Debug.Log(e.Message);
					}
						
					
				}
		if(!ajustarATerreno){
			if(navegadorDeJugador.estadoAceleracion){
				distanciaActual = Mathf.Lerp(distanciaActual, maxDistanciaSeguimiento,Time.deltaTime*0.5f);
			}else if(navegadorDeJugador.estadoFrenado&&(!ajustarATerreno)){
				distanciaActual = Mathf.Lerp(distanciaActual, minDistanciaSeguimiento,Time.deltaTime*0.5f);
			}else{
				distanciaActual = Mathf.Lerp(distanciaActual, distanciaDeSeguimiento,Time.deltaTime*0.5f);
			}
		}
	
		//La resultante de la posición del posicionador de avión siempre estará en la posión del
		//navegador + rotación actual * ahora en adelante en la distancia de seguimiento que lleve la cámara
		
		Vector3 posicionResultante = transformacionNavegador.position + transformacionNavegador.rotation*Vector3.forward*distanciaActual;
		Debug.DrawLine(transformacionNavegador.position,posicionResultante, Color.red);
		
		//la resultante del a posición del posicionador del avión, seguirá teniendo en cuenta el giro de roll,
		//sin embargo, las diferencias entre avance y roll,pitch y yaw se igualarán en todo momento, aunque fijará
		//el avance en todo momento hacia adelante
		Vector3 posResSinRoll =	transformacionNavegador.position + navegadorDeJugador.direccionAvance*Vector3.forward*distanciaActual;
		
		Debug.DrawLine(transformacionNavegador.position, posResSinRoll,Color.blue);
		
		//la posición resultante vertical será la posición resultante del posicionador más el giro vertical hacia abajo* el avance actual, así siempre estará previniendo de una colisión en caso de bajada del terreno en tiempo válido
		Vector3 posResultanteSinRollVertical = posicionResultante + navegadorDeJugador.direccionAvance* new Vector3(0, - radioGiroVertical*0.6f, 0);
		
		//actualizamos la posición del posicionador del avión, y comprobamos las posibles colisiones							
		indicadoresDeColision = chController.Move(posResultanteSinRollVertical - estaTransformacion.position);//evita todas las colisiones, incluídas un terreno muy pronunciado
		
		if(estaEnTierra){
			navegadorDeJugador.SeguirAvionEnPiso(true);
			enPiso = true;
			estaTransformacion.rotation = rotacionSinRoll;
			Vector3 rResultante = alinearConTerreno();
			if(rResultante != Vector3.zero)
				estaTransformacion.rotation = Quaternion.Slerp(estaTransformacion.rotation, Quaternion.LookRotation(rResultante), Time.deltaTime*3);
			
			
		}else{
			estaTransformacion.rotation = rotacionSinRoll;
		}
		
		Vector3 posicionViewport = Vector3.zero;
		if(!ajustarATerreno){
			//validamos la rotación anterior, para hacer que el avion también gire respecto al eje forward
			try{
				posicionViewport = navegadorDeJugador.camera.WorldToViewportPoint(posResSinRoll);
				posicionViewport.x-=.5f;
				posicionViewport.y-=.5f;
				float rotacionEje = (-posicionViewport.x/(enPiso?-3f:.7f))*Mathf.PI;
				estaTransformacion.rotation =estaTransformacion.rotation*Quaternion.Euler( Vector3.forward*rotacionEje*Mathf.Rad2Deg);
			}catch(NullReferenceException e){
				
			}
		}
		
		if(ajustarATerreno){
		}
		
	}
	#endregion
}
