// Stand-in for the animated baseball: keeps its flight path, the time along it and its spin.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball follows the launched path (at least one point) over the launch duration; the points
/// are evenly spaced in time. FieldingManager advances the time each frame.
/// </summary>
public class Ball
{
    private List<Vector3> path;
    private float duration;
    private float time;
    private Vector3 rotationAxis;
    private float rotationSpeed;
    private bool bTrailEnabled;

    public Ball()
    {
        InitPosition(Vector3.zero);
    }

    public void Launch(List<Vector3> points, float flightDuration, float startTime)
    {
        path = new List<Vector3>(points);
        duration = flightDuration;
        time = startTime;
    }

    /// <summary>
    /// Puts the ball at rest at pos, with no flight.
    /// </summary>
    public void InitPosition(Vector3 pos)
    {
        path = new List<Vector3>();
        path.Add(pos);
        duration = 0f;
        time = 0f;
    }

    public void Update(float deltaTime)
    {
        SetCurrentTime(time + deltaTime);
    }

    public float CurrentTime()
    {
        return time;
    }

    public void SetCurrentTime(float newTime)
    {
        time = Mathf.Clamp(newTime, 0f, duration);
    }

    /// <summary>
    /// The ball is at the end of its path: landed, or in the catcher's mitt.
    /// </summary>
    public bool IsFlightOver()
    {
        return time >= duration;
    }

    public Vector3 CurrentPosition()
    {
        return PositionAt(time);
    }

    /// <summary>
    /// The first point after the top of the flight where the ball comes down to the given height,
    /// or the end of the path when it never does.
    /// </summary>
    public Vector3 CurrentLandingPoint(float height)
    {
        int top = 0;
        for (int i = 1; i < path.Count; i++)
        {
            if (path[i].y > path[top].y)
            {
                top = i;
            }
        }
        for (int i = top + 1; i < path.Count; i++)
        {
            if (path[i].y <= height)
            {
                Vector3 a = path[i - 1];
                Vector3 b = path[i];
                float t = (a.y - height) / (a.y - b.y);
                return a + (b - a) * t;
            }
        }
        return path[path.Count - 1];
    }

    public void EnableTrail(bool bEnable)
    {
        bTrailEnabled = bEnable;
    }

    public void SetRotation(Vector3 axis, float speed)
    {
        rotationAxis = axis;
        rotationSpeed = speed;
    }

    private Vector3 PositionAt(float t)
    {
        if (path.Count == 1 || duration <= 0f)
        {
            return path[path.Count - 1];
        }
        float f = Mathf.Clamp(t / duration, 0f, 1f) * (path.Count - 1);
        int i = Mathf.Min((int)f, path.Count - 2);
        return path[i] + (path[i + 1] - path[i]) * (f - i);
    }
}
