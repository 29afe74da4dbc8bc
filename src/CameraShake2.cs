/*
 * Jitters the camera's local position randomly within a sphere of radius shakeAmount, then
 * restores it and deactivates this object. Each enable captures the current position as the rest
 * point and restarts a 0.5-second shake, overwriting any Inspector value. With decreaseFactor 2,
 * the shake lasts 0.25 s.
 */
using UnityEngine;

public class CameraShake2 : MonoBehaviour
{

    // Transform of the camera to shake. Found by the MainCamera tag
    // if null.
    public Transform camTransform;

    [SerializeField]
    public float shakeDuration = 0.5f;

    [SerializeField]
    public float shakeAmount = 0.7f;

    [SerializeField]
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();

        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
        shakeDuration = 0.5f;
       
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
            this.gameObject.SetActive(false);
        }
    }
}
