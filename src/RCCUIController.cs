/*
 * Turns a held UI press into a smoothed input from 0 to 1: pointer down and up only set a flag,
 * and each frame the value ramps up or down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public float input = 0f;
    public float sensitivity = 3f;
    bool pressing = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    void Update()
    {
        if (pressing)
            input += Time.deltaTime * sensitivity;
        else
            input -= Time.deltaTime * sensitivity;

        // Clamping keeps the value in range; with sensitivity 3, a press reaches 1 after about a
        // third of a second.
        if (input < 0f)
            input = 0f;
        if (input > 1f)
            input = 1f;
    }

}
