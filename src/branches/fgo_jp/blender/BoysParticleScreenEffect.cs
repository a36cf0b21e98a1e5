/*
 * Starts every child particle system, first calling Simulate(0) on each one when prewarm is
 * requested, then playing it together with its own children.
 */
using UnityEngine;

public class BoysParticleScreenEffect : ScreenEffect
{
    public override void OnStartEffect(bool prewarm)
    {
        var particleSystems = GetComponentsInChildren<ParticleSystem>();
        foreach (var particleSystem in particleSystems)
        {
            if (prewarm)
            {
                particleSystem.Simulate(0);
            }

            particleSystem.Play(true);
        }
    }
}
