/*
 * Damped spring moving one float toward a target; set strength, damper and target, call Update
 * each step, then read Value.
 */
using UnityEngine;

public class Spring_MLab
{
    private float strength = 0.0f;
    private float damper = 0.0f;
    private float target = 0.0f;
    private float velocity = 0.0f;
    private float value = 0.0f;

    public void Update(float deltaTime)
    {
        // Sign times distance is target minus value: target 1, value 0.2, strength 10 gives
        // acceleration 8.
        float sign = target - value >= 0.0f ? 1.0f : -1.0f;
        float distance = Mathf.Abs(target - value);

        float accelerationAmount = distance * strength;

        velocity += (accelerationAmount * sign - velocity * damper) * deltaTime;

        // Velocity is updated before value, so the new velocity moves it.
        value += velocity * deltaTime;
    }

    /// <summary>
    /// Target, strength and damper are kept.
    /// </summary>
    public void Reset()
    {
        velocity = 0f;
        value = 0f;
    }

    public void SetValue(float value)
    {
        this.value = value;
    }

    public void SetTarget(float target)
    {
        this.target = target;
    }

    public void SetDamper(float damper)
    {
        this.damper = damper;
    }

    public void SetStrength(float strength)
    {
        this.strength = strength;
    }

    public void SetVelocity(float velocity)
    {
        this.velocity = velocity;
    }


    public float Value => value;
}
