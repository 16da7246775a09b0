/*
 * Gives a spawned word a random horizontal position, tilt and size, then moves it along y each
 * physics step by speed times its scale, so smaller words move slower.
 */
using UnityEngine;

public class WordEffect : MonoBehaviour
{
    public float speed;
    public RectTransform tf;

    float vScale;

    void Start()
    {
        vScale = Random.Range(0.3f, 0.7f);

        tf.localPosition = new Vector3(Random.Range(250, -250), 0, 0);//指定位置
        tf.rotation = Quaternion.Euler(0, 0, Random.Range(10, -30));//指定角度
        tf.localScale = new Vector3(vScale, vScale, 1);//文字大小
    }

    void FixedUpdate()//移动帧速率适应
    {
        tf.localPosition = tf.localPosition + new Vector3(0, speed * vScale, 0);
    }
}
