/*
 * Drives the visible plane body, which trails the NavegadorAvion. Each LateUpdate places the body
 * ahead of the navigator and below it along the heading, and moves it with a CharacterController.
 * The resulting collision flags tell the navigator whether to run its ground mode. The rotation is
 * built in dummyRotacion, aligned to the terrain on the ground or banked by the plane's screen
 * position in the air, and then slerped into. Collisions can call controlador.Explotar once
 * iniciando is cleared, either by the first ground contact or one second after iniciar.
 */
using UnityEngine;
using System.Collections;

public class PosicionadorAvion : MonoBehaviour, IPosicionadorAvion {

	public float alturaBusquedaTerreno = 20;
	
	public NavegadorAvion navegadorDeJugador;
	
	public float delayContactoPiso = 0.5f;
	
	public Vector3 rayoTrasero;
	public Vector3 rayoDelantero;
	
	
	public float distanciaDeSeguimiento = 5;
	
	private Vector3 posicionTrasera;
	
	private Vector3 posicionDelantera;
	
	public LayerMask capaPiso;
	
	public LayerMask capaExplotar;
	
	public float radioGiroVertical = 10;
	
	public float radioGiroHorizontal = 10;
	
	
	private Transform estaTransformacion;
	private Transform transformacionNavegador;
	
	public int minY;

	public int altoMinimo
	{
		get { return minY;}
		set { minY = value; }
	}
	
    public bool estaEnPiso
    {
	    get { return estaEnTierraSinDelay; }
    }

    /// <summary>
    /// This stays true for delayContactoPiso after the last contact: with contact at t=10.0 and a
    /// delay of 0.5, it is true until 10.5.
    /// </summary>
    public bool estaEnTierra
    {
		get { return ultimoMomentoEnTierra + delayContactoPiso > Time.time; }
	}

    public bool estaEnTierraSinDelay {
        get { return (indicadoresDeColision & CollisionFlags.Below) != 0; }
    }
    
    private Quaternion rotacionSinRoll;

	private CharacterController chController;

    private bool iniciando = true;

    CollisionFlags indicadoresDeColision;

    void OnControllerColliderHit(ControllerColliderHit hit) {
        
        // This turns the layer index into the single bit that a LayerMask uses.
        int objectLayerMask = 1 << hit.gameObject.layer;

        if (!iniciando)
        { 
            // Explode layers always trigger an explosion; ground layers trigger one only above 100
            // units per second.
            if ((capaExplotar.value & objectLayerMask) > 0)
            {
                controlador.Explotar();
                Debug.Log("BUUM");
            } else 
            if ((capaPiso.value & objectLayerMask) > 0)
            {
                if (chController.velocity.magnitude > 100)
                {
                    controlador.Explotar();
                }
            }
        }       
    }

	// Use this for initialization
	void Start () {
		estaTransformacion = transform;
		transformacionNavegador = navegadorDeJugador.transform;
		chController = GetComponent<CharacterController>();
		// One LateUpdate snaps the body into place, then the component stays disabled until
		// iniciar.
		LateUpdate();
	    enabled = false;
	}
	
	/// <summary>
	/// This casts 30 units down from a rear point and a front point. When both hit, forward points
	/// from the rear hit to the front hit, so hits at (0,0,0) and (0,1,4) tilt the nose about 14
	/// degrees up. A miss lifts that origin by half of alturaBusquedaTerreno and retries, rear
	/// first, for up to 100 tries. If no pair is found, the result stays zero.
	/// </summary>
	private Vector3 alinearConTerreno()
	{
		posicionTrasera = dummyRotacion.position + dummyRotacion.rotation*rayoTrasero;
		posicionDelantera =dummyRotacion.position + dummyRotacion.rotation*rayoDelantero;
		Vector3 alineacionTerreno =  Vector3.zero;
		
		RaycastHit objetivoTerrenoTrasero;
        Vector3 offsetTerrenoAlto = Vector3.up * alturaBusquedaTerreno/2;
        int iterations = 100;
		for (bool found = false; iterations > 0 && !found; iterations--)
		{
			if (Physics.Raycast(posicionTrasera, -dummyRotacion.up, out objetivoTerrenoTrasero, 30, capaPiso))
			{
                RaycastHit objetivoTerrenoDelantero;
				if (Physics.Raycast(posicionDelantera, -dummyRotacion.up, out objetivoTerrenoDelantero, 30, capaPiso))
				{
					alineacionTerreno = objetivoTerrenoDelantero.point - objetivoTerrenoTrasero.point;
					dummyRotacion.forward = alineacionTerreno;
					found = true;
				}
				else
				{
                    // Si no encontramos terreno debajo, lo buscaremos desde un poco más alto
                    posicionDelantera += offsetTerrenoAlto;
				}
			}
			else
			{
                // Si no encontramos terreno debajo, lo buscaremos desde un poco más alto
			    posicionTrasera += offsetTerrenoAlto;
			}
		}

		return alineacionTerreno;
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 posicionado = estaTransformacion.position;

        // The ray aims 30 along the heading and 20 down. A hit within 30 units, while airborne and
        // past start, sets enProximidad.
        rayoProximidad = navegadorDeJugador.direccionAvance * Vector3.forward * 30;
        rayoProximidad += -estaTransformacion.up * 20;

        Debug.DrawLine(posicionado, posicionado+rayoProximidad, Color.blue);

        RaycastHit hitProximidad;

        if (!iniciando && !estaEnTierra && Physics.Raycast(posicionado, rayoProximidad, out hitProximidad, 30, capaPiso))
        {
            enProximidad = true;
        }else
        {
            enProximidad = false;
        }
       
    }


    public void Explotar()
    {
        
    }

    public void Reiniciar()
    {
    }

    public IEnumerator HacerExplotable()
    {
        yield return new WaitForSeconds(1);
        iniciando = false;
    }
    
    private Vector3 rayoProximidad;
    private bool enProximidad;
    public Transform dummyRotacion;
    private float ultimoMomentoEnTierra;

    public ControladorDeJuego controlador;

    public void iniciar()
    {
        enabled = true;
        StartCoroutine(HacerExplotable());
    }

	public void LateUpdate() {


        //Inclinamos un poquito el viajero. Hace las veces de micro cuesta arriba.
        if (enProximidad && !estaEnTierra) {
            try
            {
                if (Time.deltaTime > 0)
                    rotacionSinRoll = Quaternion.Lerp(rotacionSinRoll, navegadorDeJugador.direccionAvance * Quaternion.Euler(-30, 0, 0), Time.deltaTime * 2);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);     
            }
        } else {
            try
            {
                if (Time.deltaTime > 0)
                    rotacionSinRoll = Quaternion.Lerp(rotacionSinRoll, navegadorDeJugador.direccionAvance, Time.deltaTime * 10);
            }
            catch (System.Exception e)
            {

                Debug.Log(e.Message);
            }
        }

        Vector3 posicionBase = transformacionNavegador.position + transformacionNavegador.rotation*Vector3.forward*distanciaDeSeguimiento;
        // This point lies ahead along the heading rather than the navigator's rotation, and only
        // the screen-position bank uses it.
        Vector3 posicionAvion = transformacionNavegador.position + navegadorDeJugador.direccionAvance * Vector3.forward * distanciaDeSeguimiento;


        // This drops the body by 0.6 of radioGiroVertical along the heading's down, for example 6
        // units for a radius of 10.
        Vector3 posicionDefinitiva = posicionBase + navegadorDeJugador.direccionAvance * new Vector3(0, -radioGiroVertical*0.6f, 0);

        indicadoresDeColision = chController.Move(posicionDefinitiva - estaTransformacion.position);

	    if (estaEnTierraSinDelay)
	    {
		    iniciando = false;
			ultimoMomentoEnTierra = Time.time;
	    }

        if (estaEnTierra)
        {
            // The navigator then records its current height as its floor.
            navegadorDeJugador.SeguirAvionEnPiso(true);
			dummyRotacion.rotation = rotacionSinRoll;
			alinearConTerreno();
        }
        else
        {
            navegadorDeJugador.SeguirAvionEnPiso(false);
            dummyRotacion.rotation = rotacionSinRoll;
            Vector3 alineacion = Vector3.zero;

            try
            {
                // The viewport x, recentred to 0 at mid-screen, maps to a roll of -x/0.7*pi. An
                // offset of 0.1 to the right gives about -25.7 degrees, and 0.35 gives -90.
                // Without a camera, the null exception is caught and no bank is applied.
                alineacion = navegadorDeJugador.camera.WorldToViewportPoint(posicionAvion);
                alineacion.x -= 0.5f;
                alineacion.y -= 0.5f;

                float anguloRoll = -alineacion.x / 0.7f * Mathf.PI;

                dummyRotacion.rotation = dummyRotacion.rotation * Quaternion.Euler(0, 0, anguloRoll * Mathf.Rad2Deg);

            }
            catch (System.NullReferenceException)
            {
                
            }
        }

		// The rotation follows dummyRotacion at 5*deltaTime instead of jumping.
		estaTransformacion.rotation = Quaternion.Slerp(estaTransformacion.rotation,
		                                               dummyRotacion.rotation,
		                                               Time.deltaTime*5);

    }
}
