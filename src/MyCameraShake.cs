using UnityEngine;

/// <summary>
/// Shakes the battle camera (on the main camera's parent): while _shakeDuration is above 0 the
/// object jitters around where it stood, then comes back; setting it to 0 stops at once.
/// </summary>
public class MyCameraShake : MonoBehaviour
{
    public static MyCameraShake instance;

    public float _shakeDuration = 0f;
    public float _shakeAmount = 0.7f;
    public float _decreaseFactor = 1.0f;

    private const float _meteoShakeDuration = 0.4f;
    private const float _meteoShakeAmount = 0.7f;

    private Transform _tr;
    private Vector3 _orgPos;
    private bool _isShaking = false;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        _tr = transform;
    }

    void Update()
    {
        if (_shakeDuration > 0f)
        {
            if (!_isShaking)
            {
                _orgPos = _tr.localPosition;
                _isShaking = true;
            }

            _tr.localPosition = _orgPos + Random.insideUnitSphere * _shakeAmount;
            _shakeDuration -= Time.deltaTime * _decreaseFactor;
        }
        else if (_isShaking)
        {
            _shakeDuration = 0f;
            _tr.localPosition = _orgPos;
            _isShaking = false;
        }
    }

    /// <summary>
    /// One meteor impact.
    /// </summary>
    public void ShakeMeteo()
    {
        _shakeAmount = _meteoShakeAmount;
        _shakeDuration = _meteoShakeDuration;
    }
}
