/*
 * Moves a survivor character toward a target it takes from its AreaSobrevivientes, using a
 * CharacterController and gravity it applies by hand. AvionAterriza sets the target and enables
 * the component, and AvionDespega clears the target. Each Update either stands still or steers
 * toward the target, then builds one displacement and passes it to Move. Gravity and steering run
 * before Move, so they read the previous frame's grounded state. Within 15 units of the target the
 * survivor reports itself to the area and destroys its GameObject.
 */
using UnityEngine;

public class ControladorSobreviviente : MonoBehaviour
{
	
	public AnimationClip animacionCorrer;
	public AnimationClip animacionCaminar;
	public AnimationClip animacionQuiento;
	
	public kEstadoDeMovimientoSobreviviente estadoDeMovimiento;
	
	public enum kEsperaSobreviviente {
		QUIETO,
	};
	
	public kEsperaSobreviviente movimiento;
	
	public enum kEstadoDeMovimientoSobreviviente {
		Quieto,
		Caminando,
		Trotando,
		Corriendo,
		Saltando,
	};
	
    public float gravedad = 20.0f;
    public float velocidad;
    public float suavisadoDeVelocidad = 10.0f;
    public float velocidadDeRotacion;
    public float velocidadEnCaida;
    
    private Transform _transformacionSobreviviente;

    public Transform objetivo;
    
	private CharacterController _chControlador;

    private Vector3 direccionDeMovimiento = Vector3.zero;

    private Vector3 velocidadEnElAire = Vector3.zero;
    
    public float factorDeDireccion;
    public float factorDeAvance;

    public ControladorDeJuego controlador;

    public AreaSobrevivientes area;

    private float velocidadVertical;
    private float velocidadDeMovimiento;

	// Use this for initialization
	void Start () {
	
	}

    void Awake() {
        _transformacionSobreviviente = transform;
        direccionDeMovimiento = transform.forward;
        _chControlador = GetComponent<CharacterController>();

    }

    /// <summary>
    /// Enabling the component matters because Update disables it once the survivor is grounded with
    /// no target. With a null target, nothing changes.
    /// </summary>
    public void AvionAterriza() {
        objetivo = area.objetivoSobreviviente;
        if (objetivo != null) {
            estadoDeMovimiento = kEstadoDeMovimientoSobreviviente.Corriendo;
            enabled = true;
        }
    }

    /// <summary>
    /// The component stays enabled here; Update zeroes the direction and disables the component
    /// once the survivor is grounded.
    /// </summary>
    public void AvionDespega() {
        objetivo = null;
        estadoDeMovimiento = kEstadoDeMovimientoSobreviviente.Quieto;
    }

    /// <summary>
    /// These flags are set by the last Move call. EstaEnTierra reads them, so any check made before
    /// Move sees the previous frame.
    /// </summary>
    CollisionFlags indicadoresDeColision;
    bool enMovimiento;

    void Update()
    {

        if (objetivo == null) {

            estadoDeMovimiento = kEstadoDeMovimientoSobreviviente.Quieto;
            direccionDeMovimiento = Vector3.zero;
            AplicarGravedad();
        } else {

            ActualizarDireccionYMovimiento();
            AplicarGravedad();

            // This uses the full 3D distance and runs before this frame's Move. Returning keeps
            // the rest of Update from using the destroyed object.
            if (Vector3.Distance(transform.position, objetivo.position) < 15) {
                area.sobrevivienteRecogido(this);
                Destroy(gameObject);
                return;
            }
        }

        //ANIMACIONES
        switch (estadoDeMovimiento) {
            case kEstadoDeMovimientoSobreviviente.Quieto: animation.CrossFade(animacionQuiento.name);        break;                                
            case kEstadoDeMovimientoSobreviviente.Corriendo: animation.CrossFade(animacionCorrer.name);        break;                                
        }

        // Example: direction (0,0,1), speed 5 and vertical -2 give (0,-2,5) per second, which
        // becomes (0,-0.04,0.1) at a deltaTime of 0.02.
        Vector3 movimiento = direccionDeMovimiento * velocidadDeMovimiento + new Vector3(0, velocidadVertical, 0) + velocidadEnElAire;
        movimiento *= Time.deltaTime;
            
        
        indicadoresDeColision = _chControlador.Move(movimiento);

        //Si no estamos tocando el suelo, miramos a dónde nos movemos, y no a donde apuntamos
        bool estaEnTierra = EstaEnTierra();
        if (estaEnTierra) {
            if (direccionDeMovimiento != Vector3.zero)
                _transformacionSobreviviente.rotation = Quaternion.LookRotation(direccionDeMovimiento);
            if (objetivo == null)
                enabled = false;
        } else {
            Vector3 v = movimiento;
            v.y = 0;
            if (v.sqrMagnitude > 0.001f) {
                _transformacionSobreviviente.rotation = Quaternion.LookRotation(v);
            }
        }

    }

	private void AplicarGravedad () {
		if (EstaEnTierra()) {
			// Como no tenemos características físicas calculadas automáticamente, hemos de añadir nosotros mismos fuerzas como esta.
			velocidadVertical = 0;
		}
		else {
			// Vertical speed builds each frame in the air: with gravedad 20 and a deltaTime of
			// 0.02 it drops by 0.4, and it resets to 0 on contact.
			velocidadVertical -= gravedad * Time.deltaTime;
		}
	}

    private bool EstaEnTierra()
    {
        return (indicadoresDeColision & CollisionFlags.Below) != 0;
    }


    private void ActualizarDireccionYMovimiento()
    {

        // The target is flattened to the survivor's height and taken into local space, so x/|p|
        // and z/|p| are the sine and cosine of its bearing. A target 3 units right and 4 ahead
        // gives p=(3,0,4), so the factors are 0.6 and 0.8.
        Vector3 p = _transformacionSobreviviente.InverseTransformPoint(new Vector3(objetivo.position.x, _transformacionSobreviviente.position.y , objetivo.position.z));
        factorDeDireccion = p.x / p.magnitude;
        factorDeAvance = p.z / p.magnitude;


        //VECTORES DE MOTION
        bool estaEnTierra = EstaEnTierra();


        Vector3 alineadoHorizontal = _transformacionSobreviviente.forward;
        alineadoHorizontal.y = 0;
        alineadoHorizontal = alineadoHorizontal.normalized;
        Vector3 alineadoVertical = _transformacionSobreviviente.right;


        enMovimiento = Mathf.Abs(factorDeDireccion) > 0.1f || Mathf.Abs(factorDeAvance) > 0.1f;

        Vector3 sCombinacion = factorDeDireccion * alineadoVertical +
                              factorDeAvance * alineadoHorizontal;

        if (estaEnTierra) {


            if (sCombinacion != Vector3.zero) {

                // The direction turns by at most velocidadDeRotacion degrees per second, for
                // example 3.6 degrees per frame at 180 and a deltaTime of 0.02. The 1000 leaves
                // the length unconstrained, and normalizing restores a unit vector.
                direccionDeMovimiento = Vector3.RotateTowards(direccionDeMovimiento, sCombinacion, velocidadDeRotacion * Mathf.Deg2Rad * Time.deltaTime, 1000f);
                direccionDeMovimiento = direccionDeMovimiento.normalized;
            }
            
            
            float objetivoSuavisado = suavisadoDeVelocidad * Time.deltaTime;
            
            float objetivoDeVelocidad = Mathf.Min(sCombinacion.magnitude, 1.0f);

            objetivoDeVelocidad *= velocidad;

            estadoDeMovimiento = kEstadoDeMovimientoSobreviviente.Corriendo;

            // Interpolate the velocity to meet the target velocity
            velocidadDeMovimiento = Mathf.Lerp(velocidadDeMovimiento, objetivoDeVelocidad, objetivoSuavisado);


        }
    }
}
