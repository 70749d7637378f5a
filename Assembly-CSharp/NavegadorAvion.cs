/*
 * Flies the player's plane. Each Update reads device tilt against a baseline and calibration from
 * ReiniciarEjes, adds the Horizontal, Vertical and MovimientoRoll axes, and turns the result into
 * pitch, yaw and roll factors that are multiplied into the heading direccionAvance. The position
 * advances along that heading at velocidadActual, which eases toward boost, brake or cruise speed
 * while the engine pitch follows. seguirAvionEnPiso, set through SeguirAvionEnPiso, selects a
 * ground mode or an air mode. The ground mode adds forced levelling, no nose-down pitch, a height
 * floor, a full stop and the take-off and landing events. Start caches the transform and the
 * NiveladorRoll that Update needs.
 */
using UnityEngine;

public class NavegadorAvion : MonoBehaviour
{

    /// <summary>
    /// These events are raised only in ground mode, when the plane goes from moving to stopped and
    /// back.
    /// </summary>
    public delegate void AvionAterriza();
    public event AvionAterriza AvionHaAterrizado;

    public delegate void AvionDespega();
    public event AvionDespega AvionHaDespegado;
    
    public float suavizado = 1f;
    /// <summary>
    /// The sensitivities scale the tilt before it is clamped to [-1,1]. The delta values are
    /// degrees per second at a factor of 1.
    /// </summary>
    public float sensYaw = 10.0f;
    public float sensPitch = 10.0f;
    public float sensRoll = 10.0f;
    public float deltaYaw = 10.0f;
    public float deltaPitch = 10.0f;
    public float deltaRoll = 10.0f;
    public float velocidad = 20.0f;
    public float velocidadFrenadoAire = 5.0f;
    public float velocidadFrenadoSuelo;
    public float velocidadBoost = 1000.0f;
    public float factorAceleracion = 2.0f;
    public float factorFrenado = 1.0f;
    public float factorDesacelerar = 2.0f;
    public float toleranciaRoll = 0.5f;

    public AudioSource audioMotor;
    public float pitchMotorActual = 1.0f;
    public float pitchMotorAcelera = 1.3f;
    public float pitchMotorNormal= 1.0f;
    public float pitchMotorDesacelera = 0.7f;

    /// <summary>
    /// This is the accumulated heading. The position follows it at once, while the rotation only
    /// slerps toward it.
    /// </summary>
    public Quaternion direccionAvance;
    private Vector3 ejeCero;
    private Vector3 aceleracionActual;
    private Vector3 aceleracionActualAcelerometro;
    private Vector3 aceleracionActualEjes;
    private Quaternion quaternionDeCalibracion;
    public float velocidadActual;
    public float velocidadFrenado;
    public bool acelerando;
    
    public bool estadoAceleracion { get { return acelerando; } }
    
    public bool frenando;

    public bool estadoFrenado { get { return frenando; } }
    
    public float fFactorMovimientoHorizontal;
    public float fFactorMovimientoVertical;
    public float fFactorRoll;
    
    public bool nivelar;
    private NiveladorRoll nivelador;
    private Camera camaraJugador;

    public bool seguirAvionEnPiso;

    
    // Use this for initialization
    void Start()
    {
        estaTransformacion = transform;
        direccionAvance = estaTransformacion.rotation;
        camaraJugador = GetComponent<Camera>();
        velocidadActual = velocidad;
        nivelador = GetComponent<NiveladorRoll>();
        ReiniciarEjes();
        aceleracionActualAcelerometro = aceleracionActualEjes = aceleracionActual = Vector3.zero;
        
    }

    void Awake() {
        ReiniciarEjes();
        
    }
    
    /// <summary>
    /// This finds the rotation that takes (0,0,-1) to the current reading. Its inverse maps that
    /// reading back onto -z, so holding the device as it was at calibration gives a y of 0 and no
    /// pitch.
    /// </summary>
    private void CalibrarAcelerometro()
    {
        Vector3 accelerationSnapshot = Input.acceleration;
        Quaternion rotateQuaternion = Quaternion.FromToRotation(
            new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        quaternionDeCalibracion = Quaternion.Inverse(rotateQuaternion);
    }

    /// <summary>
    /// The raw baseline drives yaw and the calibration drives pitch; both come from the reading at
    /// the time of this call.
    /// </summary>
    public void ReiniciarEjes()
    {
        ejeCero = Input.acceleration;
        aceleracionActual = Vector3.zero;
        CalibrarAcelerometro();
    }

    private Vector3 FixAcceleration(Vector3 acceleration)
    {
        return quaternionDeCalibracion * acceleration;
    }
    
    
    public void acelerar(bool bAcelerar) {
        acelerando = bAcelerar;
    }
    
    public void frenar(bool bFrenar) {
        frenando = bFrenar;
    }
    
    
    /// <summary>
    /// This is true when the local z angle lies strictly between 80 and 280: 90 counts as upside
    /// down, and 300 (a tilt of -60) does not.
    /// </summary>
    public bool EstaDeCabeza() {
        float z = estaTransformacion.localEulerAngles.z;
        if (z > 80) {
            if (z < 280) {
                return true;
            }
        }
        return false;
    }

    public void iniciar()
    {
        audioMotor.enabled = true;
        audioMotor.Play();
    }

    public void parar()
    {
        audioMotor.enabled = false;
    }

    private float timerIniciar;

    private float tiempoIniciar = 2;
    
    private Vector3 posicionDetenido;

    private Quaternion rotacionDetenido;

    public bool congelado;

    /// <summary>
    /// This floor height is taken from the transform on each SeguirAvionEnPiso(true) call; only
    /// ground mode enforces it.
    /// </summary>
    private float minY;

    private Transform estaTransformacion;
    
    public bool fDetenido;
    /// <summary>
    /// Time since braking stopped; ground cruise recovery waits until this exceeds
    /// timeoutDesacelerar.
    /// </summary>
    private float timerDesacelerar;

    private float timeoutDesacelerar = 0.5f;

    private float fPitchAnterior;

    /// <summary>
    /// This uses a threshold of 4, lower than the 5 that Update uses for fDetenido.
    /// </summary>
    public bool detenido
    { get {
        return (velocidadActual < 4 && seguirAvionEnPiso);
    } }
    
    /// <summary>
    /// This starts as true so that the first stopped frame on the ground raises AvionHaAterrizado.
    /// </summary>
    private bool volando = true;
    private float modificadorPitch;

    public bool enPiso { get { return seguirAvionEnPiso; } }

    void Update()
    {
        Vector3 posicionActual = estaTransformacion.position;
        
        Vector3 inputAceleration = Input.acceleration;
        Vector3 fixedAcceleration = FixAcceleration(inputAceleration);
        
        if (seguirAvionEnPiso) {
            
            // Yaw comes from the raw difference to the baseline, and pitch from the calibrated y.
            aceleracionActualAcelerometro = inputAceleration - ejeCero;
            fFactorMovimientoHorizontal = Mathf.Clamp(aceleracionActualAcelerometro.x * (sensYaw), -1.0f, 1.0f);
            fFactorMovimientoVertical = Mathf.Clamp(fixedAcceleration.y * (sensPitch), -1.0f, 1.0f);
            fFactorRoll = 0;
            
            
            aceleracionActualEjes += Vector3.Lerp(aceleracionActualEjes, new
                Vector3(Input.GetAxis("Vertical"),
                        Input.GetAxis("Horizontal"),
                        Input.GetAxis("MovimientoRoll")),
                Time.deltaTime * suavizado);
            // The axes are added after the clamp, so a factor can reach ±2.
            fFactorMovimientoHorizontal += Input.GetAxis("Horizontal");
            fFactorMovimientoVertical += Input.GetAxis("Vertical");

            // With Unity's Euler x, positive pitch turns the nose down, so on the ground only
            // nose-up pitch is kept.
            if (fFactorMovimientoVertical > 0) fFactorMovimientoVertical = 0;
            
            aceleracionActual = aceleracionActualAcelerometro + aceleracionActualEjes;

            // On the ground the wings are always driven toward level, and roll input is never
            // read.
            nivelar = true;

            if (nivelar)
            {
                // With toleranciaRoll at 0.5, a difference of 0.3 gives no roll, -2 gives -0.5 and
                // 2 gives 0.5.
                float diffAlas = nivelador.diferenciaAlas();
                if (Mathf.Abs(diffAlas) <= toleranciaRoll) {
                    nivelar = false;
                    fFactorRoll = 0;
                }
                else if (diffAlas < toleranciaRoll)
                {
                    fFactorRoll = -0.5f;
                }
                else if (diffAlas > toleranciaRoll)
                {
                    fFactorRoll = 0.5f;
                }
            }
            
            


            // Accelerating takes priority over braking. Example: factor 2 and a deltaTime of 0.02
            // give t = 0.04, so a speed of 20 eased toward 1000 becomes 59.2.
            if (acelerando)
            {
                velocidadActual = Mathf.Lerp(velocidadActual, velocidadBoost, Time.deltaTime * factorAceleracion);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorAcelera, Time.deltaTime);
            }
            else if(frenando)
            {
                velocidadActual = Mathf.Lerp(velocidadActual, velocidadFrenadoSuelo, Time.deltaTime * factorFrenado);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorDesacelera, Time.deltaTime);
                // Resetting the timer makes the plane hold its speed for timeoutDesacelerar after
                // the brake is released, before it eases back to velocidad.
                timerDesacelerar = 0;
            } 
            else if (timerDesacelerar > timeoutDesacelerar)
            {
                velocidadActual = Mathf.Lerp(velocidadActual, velocidad, Time.deltaTime * factorDesacelerar);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorNormal, Time.deltaTime);
            }
            else
            {
                timerDesacelerar += Time.deltaTime;
            }


            Quaternion vRot = Quaternion.identity; // Rotación local del frame
            
            fDetenido = velocidadActual < 5; // Si la velocidad, calculando el frenazo está por debajo de 5, consideramos el avión detenido.

            // Braking below 5 snaps the speed to a full stop instead of easing the rest of the
            // way.
            if (fDetenido && frenando)
            {
                velocidadActual = 0;
            }
            
            if (!fDetenido)
            {
                // The volando flag makes each event fire once per transition.
                if (!volando)
                {
                    volando = true;

                    if (AvionHaDespegado != null) AvionHaDespegado();
                }

                // Right-multiplying applies the turn in the plane's local axes. For example,
                // deltaPitch 10, a factor of -1 and a deltaTime of 0.02 give -0.2 degrees this
                // frame.
                vRot = Quaternion.Euler(deltaPitch * fFactorMovimientoVertical * Time.deltaTime,
                                        deltaYaw * fFactorMovimientoHorizontal * Time.deltaTime,
                                        deltaRoll * fFactorRoll * Time.deltaTime);
                direccionAvance = direccionAvance * vRot;


                // posicionNueva is one second of travel, and Lerp by deltaTime takes that
                // fraction, so 20 units/s at 0.02 moves 0.4 units. The rotation catches up at
                // 3*deltaTime.
                Vector3 posicionNueva = posicionActual + direccionAvance * Vector3.forward * velocidadActual;
                estaTransformacion.position = Vector3.Lerp(posicionActual, posicionNueva, Time.deltaTime);
                estaTransformacion.rotation = Quaternion.Slerp(estaTransformacion.rotation, direccionAvance, Time.deltaTime * 3);
            }
            else if (volando)
            {
                volando = false;
                if (AvionHaAterrizado != null) AvionHaAterrizado();
            }

            // This keeps the ground-mode plane from sinking below the height recorded by
            // SeguirAvionEnPiso.
            if (estaTransformacion.position.y < minY)
            {
                estaTransformacion.position = new Vector3(estaTransformacion.position.x,
                    minY,
                    estaTransformacion.position.z);
            }

        }
        else
        {
            
            aceleracionActualAcelerometro = inputAceleration - ejeCero;
            fFactorMovimientoHorizontal = Mathf.Clamp(aceleracionActualAcelerometro.x * (sensYaw), -1.0f, 1.0f);
            fFactorMovimientoVertical = Mathf.Clamp(fixedAcceleration.y * (sensPitch), -1.0f, 1.0f);
            fFactorRoll = 0;


            aceleracionActualEjes += Vector3.Lerp(aceleracionActualEjes, new
                Vector3(Input.GetAxis("Vertical"),
                        Input.GetAxis("Horizontal"),
                        Input.GetAxis("MovimientoRoll")),
                Time.deltaTime * suavizado);
            fFactorMovimientoHorizontal += Input.GetAxis("Horizontal");
            fFactorMovimientoVertical += Input.GetAxis("Vertical");
            // Only the air mode adds roll input, and it is inverted.
            fFactorRoll += -Input.GetAxis("MovimientoRoll");

            aceleracionActual = aceleracionActualAcelerometro + aceleracionActualEjes;

            fPitchAnterior = fFactorMovimientoVertical;
            
            // Auto-levelling starts when the plane is not upside down and the summed input
            // magnitudes fall below 0.3. Once set, it overrides roll input until the wings are
            // within tolerance.
            if (!EstaDeCabeza() && 
                Mathf.Abs(fFactorRoll) + 
                Mathf.Abs(fFactorMovimientoHorizontal) + 
                Mathf.Abs(fFactorMovimientoVertical) < 0.3f)
            {
                nivelar = true;
            }

            if (nivelar)
            {
                float diffAlas = nivelador.diferenciaAlas();
                if (Mathf.Abs(diffAlas) <= toleranciaRoll) {
                    nivelar = false;
                    fFactorRoll = 0;
                }
                else if (diffAlas < toleranciaRoll)
                {
                    fFactorRoll = -0.5f;
                }
                else if (diffAlas > toleranciaRoll)
                {
                    fFactorRoll = 0.5f;
                }
            }
            
            // In the air there is no release delay, and braking eases toward velocidadFrenadoAire
            // rather than to a stop.
            if (acelerando)
            {
                velocidadActual = Mathf.Lerp(velocidadActual, velocidadBoost, Time.deltaTime * factorAceleracion);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorAcelera, Time.deltaTime);
            }
            else if(frenando)
            {
                Debug.Log("frenando");
                velocidadActual = Mathf.Lerp(velocidadActual, velocidadFrenadoAire, Time.deltaTime * factorFrenado);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorDesacelera, Time.deltaTime);
            }
            else
            {
                velocidadActual = Mathf.Lerp(velocidadActual, velocidad, Time.deltaTime * factorDesacelerar);
                audioMotor.pitch = Mathf.Lerp(audioMotor.pitch, pitchMotorNormal, Time.deltaTime);
            }
            
            
            Quaternion vRot = Quaternion.identity; // Rotación local del frame
                // In the air the plane always moves and has no height floor.
                vRot = Quaternion.Euler(deltaPitch * fFactorMovimientoVertical * Time.deltaTime,
                                deltaYaw * fFactorMovimientoHorizontal * Time.deltaTime,
                                deltaRoll * fFactorRoll * Time.deltaTime);
                direccionAvance = direccionAvance * vRot;


                Vector3 posicionNueva = posicionActual + direccionAvance * Vector3.forward * velocidadActual;
                estaTransformacion.position = Vector3.Lerp(posicionActual, posicionNueva, Time.deltaTime);
                estaTransformacion.rotation = Quaternion.Slerp(estaTransformacion.rotation, direccionAvance, Time.deltaTime * 3);
            
            
        }
        
    }

    /// <summary>
    /// PosicionadorAvion calls this every LateUpdate, so while grounded the floor tracks the
    /// current height.
    /// </summary>
    public void SeguirAvionEnPiso(bool seguir) {
        seguirAvionEnPiso = seguir;
        if (seguir)
        {
            minY = estaTransformacion.position.y;
        }
    }


    public void Explotar()
    {
    }

    /// <summary>
    /// This resets the heading to world forward; speed, position and rotation stay as they are.
    /// </summary>
    public void Reiniciar() {
        ReiniciarEjes();
        direccionAvance = Quaternion.identity;
    }
}
