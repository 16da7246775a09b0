/*
 * Waits for Space, then hides its own object and activates the question object in its place.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public GameObject QuentionGameObject;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))//按空白鍵關閉此物件並開始出題
        {
            gameObject.SetActive(false);
            QuentionGameObject.SetActive(true);
        }
    }

}
