/*
 * Destroys its own object on the frame Space is pressed.
 */
using UnityEngine;

public class SpaceToDestroy : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Destroy(gameObject);
        }
    }
}
