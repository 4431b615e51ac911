/*
 * Models an impulse that moves at StartForce along a direction for SustainTime seconds, then slows
 * by Friction units per second. UpdateEnvelope is called each frame and reports whether any
 * movement remains. For example, force 10 with friction 20 stops half a second after the sustain
 * ends.
 */
using UnityEngine;
[System.Serializable]
public class MovementEnvelope
{
    protected Vector3 Movement;
    public float StartForce;
    public float SustainTime;
    public float Friction;

    public MovementEnvelope(float force, float sus, float fric)
    {
        StartForce = force;
        SustainTime = sus;
        Friction = fric;
    }
    public MovementEnvelope(Vector3 dir, MovementEnvelope source)
    {
        StartForce = source.StartForce;
        SustainTime = source.SustainTime;
        Friction = source.Friction;

        SetDirection(dir);
    }
    public bool UpdateEnvelope()
    {
        if (SustainTime > 0)
        {
            SustainTime -= Time.deltaTime;
        }
        else
        {
            Movement = Movement.normalized * Mathf.Max(0, Movement.magnitude - Friction * Time.deltaTime);
        }
        if (Movement.magnitude > 0)
        {
            return true;
        }
        return false;
    }

    public void SetDirection(Vector3 dir)
    {
        // A zero direction gives zero movement, so UpdateEnvelope reports false at once.
        Movement = dir.normalized * StartForce;
    }

    public Vector3 GetDirection()
    {
        return Movement;
    }
}
