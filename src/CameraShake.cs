using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Camera camera;

    public  float defaultShakeIntensity = .3f;
    public  float defaultShakeDecay = 0.002f;
    
    private bool  shaking;
    private float shakeDecay;
    private float shake_intensity;
    private Vector3 originShakingPosition;

    void Start()
    {
        camera = GetComponent<Camera>();
    }
    void Update()
    {
        if (shaking)
        {
            shake_intensity -= shakeDecay;
            // With the defaults, intensity 0.3 drops by 0.002 per frame, so the shake lasts about
            // 150 frames and is frame-rate dependent.
            if (shake_intensity < 0)
            {
                shaking = false;
                camera.transform.position = originShakingPosition;
            }
            else
            {
                // Offsets reach up to twice the current intensity, about 0.6 units at the start.
                camera.transform.position = originShakingPosition + Random.insideUnitSphere * shake_intensity * 2;
            }
        }
    }

    public void Shake()
    {
        // The camera returns to this position when the shake ends, so any movement during the
        // shake is lost. A shake started during another keeps the first one's rest position.
        if (!shaking) originShakingPosition = camera.transform.position;
        shake_intensity = defaultShakeIntensity;
        shakeDecay = defaultShakeDecay;
        shaking = true;
    }
}
