public partial class AnimadorGUITexture : UnityEngine.MonoBehaviour
{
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
