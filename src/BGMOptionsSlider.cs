/*
 * Each frame, copies the volume of the first BGM audio source onto this object's slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMOptionsSlider : MonoBehaviour
{
    Slider slider;
    BGMSingleton bGMSingleton;


    private void Start()
    {
        slider = GetComponent<Slider>();
        bGMSingleton = GameObject.FindGameObjectWithTag("BGM").GetComponent<BGMSingleton>();
    }


    private void Update()
    {
        slider.value = bGMSingleton.bgm[0].volume;
    }
}
