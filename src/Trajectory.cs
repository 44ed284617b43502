using UnityEngine;

public static class Trajectory
{
    /// <summary>
    /// Where a runner leaving _ShooterPosition at _ShotSpeed meets a target moving at a constant
    /// velocity: the target position plus t times the velocity relative to the shooter, with t the
    /// earliest positive meeting time (0 when they never meet, which gives the target position).
    /// </summary>
    public static Vector3 FirstOrderIntercept(Vector3 _ShooterPosition, Vector3 _ShooterVelocity, float _ShotSpeed, Vector3 _TargetPosition, Vector3 _TargetVelocity)
    {
        Vector3 _RelativeVelocity = _TargetVelocity - _ShooterVelocity;
        float _Time = FirstOrderInterceptTime(_ShotSpeed, _TargetPosition - _ShooterPosition, _RelativeVelocity);
        return _TargetPosition + _RelativeVelocity * _Time;
    }

    /// <summary>
    /// Smallest positive t with |_RelativePosition + _RelativeVelocity * t| = _ShotSpeed * t, or 0.
    /// </summary>
    private static float FirstOrderInterceptTime(float _ShotSpeed, Vector3 _RelativePosition, Vector3 _RelativeVelocity)
    {
        float _A = Vector3.Dot(_RelativeVelocity, _RelativeVelocity) - _ShotSpeed * _ShotSpeed;
        float _B = 2f * Vector3.Dot(_RelativeVelocity, _RelativePosition);
        float _C = Vector3.Dot(_RelativePosition, _RelativePosition);

        // Target as fast as the runner: the equation is linear.
        if (Mathf.Abs(_A) < 0.001f)
        {
            if (Mathf.Abs(_B) < 0.001f)
                return 0f;
            return Mathf.Max(-_C / _B, 0f);
        }

        float _Discriminant = _B * _B - 4f * _A * _C;
        if (_Discriminant < 0f)
            return 0f;

        float _Root = Mathf.Sqrt(_Discriminant);
        float _T1 = (-_B + _Root) / (2f * _A);
        float _T2 = (-_B - _Root) / (2f * _A);

        if (_T1 > 0f && _T2 > 0f)
            return Mathf.Min(_T1, _T2);
        return Mathf.Max(Mathf.Max(_T1, _T2), 0f);
    }
}
