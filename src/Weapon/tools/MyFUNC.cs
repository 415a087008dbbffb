/*
 * Angle helpers in degrees: getAngle gives a line's direction, getX_ and getY_ split a speed along
 * an angle, and the last picks which way to turn.
 */
using UnityEngine;

public class MyFUNC
{
    // 两点连线的角度 (-180,180]
    public static float getAngle(float x1, float y1, float x2, float y2)
    {
        return Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
    }

    public static float getX_(float angle, float speed)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad) * speed;
    }

    public static float getY_(float angle, float speed)
    {
        return Mathf.Sin(angle * Mathf.Deg2Rad) * speed;
    }

    // 从起始角转到目标角: -1减小, 1增大, 0已在范围内
    public static int getStartAngleToEndAngleType(float startAngle, float endAngle, float range)
    {
        // For example, start 350 and end 10: d is -340, which becomes 20, so with range 5 it
        // returns 1.
        float d = (endAngle - startAngle) % 360;
        if (d > 180) d -= 360;
        if (d <= -180) d += 360;
        if (Mathf.Abs(d) <= range) return 0;
        return d > 0 ? 1 : -1;
    }
}
