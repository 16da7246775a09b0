using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        // Schedules destruction after time seconds; zero or less destroys at the end of this
        // frame.
        Destroy(gameObject, time);
    }
}
