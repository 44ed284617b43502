/*
 * Singleton that shakes its transform with a DOTween sequence of five 0.05-second local moves,
 * plus a heavy haptic pulse when vibration is enabled. Every tween in the sequence uses manual
 * update, and Update advances them with unscaled delta time, so the shake plays the same way when
 * the game's time scale is slowed or paused.
 */
using UnityEngine;
using DG.Tweening;

public class CameraShake : SingletonMB<CameraShake>
{
    private UserInfo m_UserInfo;

    public enum ShakePower { Light, Medium, Heavy }

    void Awake()
    {
        m_UserInfo = SingletonMB<UserInfo>.Instance;
    }

    void Update()
    {
        // Drives every tween set to UpdateType.Manual; without this call the shake would never
        // advance.
        DOTween.ManualUpdate(Time.unscaledDeltaTime, Time.unscaledDeltaTime);
    }

    public void Shake(ShakePower _ShakePower)
    {
        float power;
        switch (_ShakePower)
        {
            case ShakePower.Light:
                power = Constants.Camera.Shake.c_Light;
                break;
            case ShakePower.Medium:
                power = Constants.Camera.Shake.c_Medium;
                break;
            case ShakePower.Heavy:
                power = Constants.Camera.Shake.c_Heavy;
                break;
            // Any unlisted value falls back to the light strength.
            default:
                power = Constants.Camera.Shake.c_Light;
                break;
        }

        Sequence _Sequence = DOTween.Sequence();
        // The true argument makes the tween ignore Time.timeScale.
        _Sequence.SetUpdate(UpdateType.Manual, true);
        _Sequence.Append(transform.DOLocalMove(new Vector3(power, 0, 0), 0.05f).SetUpdate(UpdateType.Manual, true));
        _Sequence.Append(transform.DOLocalMove(new Vector3(power, 0, power), 0.05f).SetUpdate(UpdateType.Manual, true));
        _Sequence.Append(transform.DOLocalMove(new Vector3(0, power, 0), 0.05f).SetUpdate(UpdateType.Manual, true));
        _Sequence.Append(transform.DOLocalMove(new Vector3(0, power, power), 0.05f).SetUpdate(UpdateType.Manual, true));
        // The shake ends at local (0, 0, 0) rather than where it started.
        _Sequence.Append(transform.DOLocalMove(new Vector3(0, 0, 0), 0.05f).SetUpdate(UpdateType.Manual, true));


        if (m_UserInfo.IsVibration == true)
        {
            // The haptic strength is heavy for every shake power.
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);
        }
    }
}
