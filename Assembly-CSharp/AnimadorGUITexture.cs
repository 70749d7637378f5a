public partial class AnimadorGUITexture : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] texturas;
    public float framesPorSegundo;
    private float tiempoEspera;
    private float acum;
    private int i;

    public AnimadorGUITexture() {
        framesPorSegundo = 10f;
    }

    private void Start() {
    }

    public UnityEngine.Texture2D obtenerTextura() {
        tiempoEspera = 1f / framesPorSegundo;
        acum += UnityEngine.Time.deltaTime;
        if (acum > tiempoEspera) {
            acum = 0f;
            i = (i + 1) % texturas.Length;
        }

        return texturas[i];
    }

    private void Update() {
    }
}
