/*
 * Extension helpers for particle emission and start colour. Module accessors write through to the
 * system, but MinMaxCurve and MinMaxGradient are value copies that must be assigned back.
 */
using UnityEngine;

public static class ParticleSystemExtension
{
    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        var emissionModule = particleSystem.emission;
        emissionModule.enabled = enabled;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        // Reads only constantMax, ignoring any minimum or curve.
        return particleSystem.emission.rate.constantMax;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        var emissionModule = particleSystem.emission;
        ParticleSystem.MinMaxCurve rate = emissionModule.rate;
        rate.constantMax = emissionRate;
        // Without this assignment the changed copy would never reach the system.
        emissionModule.rate = rate;
    }

    public static void SetColor(this ParticleSystem _System, Color _Color)
    {
        ParticleSystem.MainModule _Main = _System.main;
        ParticleSystem.MinMaxGradient _StartColor = _Main.startColor;
        // Forces single-colour mode so any previous gradient settings stop applying.
        _StartColor.mode = ParticleSystemGradientMode.Color;
        _StartColor.color = _Color;
        _Main.startColor = _StartColor;
    }
}
