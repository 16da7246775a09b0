using UnityEngine;

/// <summary>
/// Scrolls the object sideways each frame and snaps it back to PontoOriginal once x reaches
/// PontoDeDestino, so speed must be negative for the wrap to trigger.
/// </summary>
public class MoveBackground : MonoBehaviour
{
    public float speed;
    private float x;
    public float PontoDeDestino;
    public float PontoOriginal;    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        x = this.transform.position.x;
        // The 0.2 factor scales speed down, so speed 10 moves 2 units per second.
        x = x + speed * Time.deltaTime * 0.2f;
        this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);//sposta il suo oggetto

        if (x <= PontoDeDestino)
        {
            x = PontoOriginal;
            this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);//sposta il suo oggetto
        }
    }
}
