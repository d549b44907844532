using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers: random picks, stepping and easing of numbers, 2D moves and distances,
/// vector text for saves, and compass angles for facing directions. Angles are compass degrees,
/// measured clockwise from up and kept in the range 0 to 360.
/// </summary>
public static class Util
{
    /// <summary>
    /// One random generator shared by every caller.
    /// </summary>
    public static System.Random random = new System.Random();

    /// <summary>
    /// Picks one of the items, each as likely as the others. No items gives the default value.
    /// </summary>
    public static T Random<T>(params T[] items)
    {
        if (items == null || items.Length == 0)
        {
            return default(T);
        }
        return items[random.Next(items.Length)];
    }

    /// <summary>
    /// Moves current toward target by at most maxDelta and never past it.
    /// </summary>
    public static float Step(float current, float target, float maxDelta)
    {
        if (Math.Abs(target - current) <= maxDelta)
        {
            return target;
        }
        return current + Math.Sign(target - current) * maxDelta;
    }

    public static float Clamp(float value, float min, float max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }

    /// <summary>
    /// Eases t from 0 to 1 slowly at both ends and quickly in the middle (smoothstep), then scales
    /// the result. t outside 0 to 1 is clamped first, so the result runs from 0 to scale.
    /// </summary>
    public static float EaseEnds(float t, float scale = 1)
    {
        t = Clamp(t, 0, 1);
        return t * t * (3 - 2 * t) * scale;
    }

    /// <summary>
    /// Moves x and y toward to by at most maxDelta in a straight line; z is taken from to.
    /// </summary>
    public static Vector3 Move2D(Vector3 from, Vector3 to, float maxDelta)
    {
        float dx = to.x - from.x;
        float dy = to.y - from.y;
        float distance = (float)Math.Sqrt(dx * dx + dy * dy);
        if (distance <= maxDelta || distance == 0)
        {
            return new Vector3(to.x, to.y, to.z);
        }
        float scale = maxDelta / distance;
        return new Vector3(from.x + dx * scale, from.y + dy * scale, to.z);
    }

    /// <summary>
    /// The distance between a and b in x and y only.
    /// </summary>
    public static float Dist2D(Vector3 a, Vector3 b)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Writes the vector as "x y z", culture-invariant. The text goes into a save's Atom, so it
    /// holds no comma, bracket or newline.
    /// </summary>
    public static string StringFromVector3(Vector3 vector)
    {
        return vector.x.ToString(CultureInfo.InvariantCulture) + " " +
            vector.y.ToString(CultureInfo.InvariantCulture) + " " +
            vector.z.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads the text that StringFromVector3 writes. Empty text, as from a missing key, gives zero;
    /// a missing or unreadable part reads as 0.
    /// </summary>
    public static Vector3 Vector3FromString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector3.zero;
        }
        string[] parts = text.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
        float[] values = new float[3];
        for (int i = 0; i < values.Length && i < parts.Length; i++)
        {
            float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
        }
        return new Vector3(values[0], values[1], values[2]);
    }

    /// <summary>
    /// The compass angle of v: 0 is up, 90 right, 180 down and 270 left. A zero vector gives 0.
    /// </summary>
    public static float AngleFromVector(Vector2 v)
    {
        return NormalizeAngle((float)(Math.Atan2(v.x, v.y) * 180 / Math.PI));
    }

    /// <summary>
    /// Up is 0, UpRight 45, Right 90, DownRight 135, Down 180, DownLeft 225, Left 270 and UpLeft
    /// 315. None gives 180, facing down toward the screen, as Walker treats None like Down.
    /// </summary>
    public static float AngleFromDirection(Directions direction)
    {
        switch (direction)
        {
            case Directions.Up: return 0;
            case Directions.UpRight: return 45;
            case Directions.Right: return 90;
            case Directions.DownRight: return 135;
            case Directions.Down: return 180;
            case Directions.DownLeft: return 225;
            case Directions.Left: return 270;
            case Directions.UpLeft: return 315;
            default: return 180;
        }
    }

    /// <summary>
    /// The direction nearest to angle, from all eight, or from the four axes when eightDirections
    /// is false. Never None. On the four axes an exact diagonal goes where AnimationManager sends
    /// diagonal art: 45 to Right, 135 and 225 to Down, 315 to Left.
    /// </summary>
    public static Directions DirectionFromAngle(float angle, bool eightDirections)
    {
        float a = NormalizeAngle(angle);
        if (eightDirections)
        {
            Directions[] compass =
            {
                Directions.Up, Directions.UpRight, Directions.Right, Directions.DownRight,
                Directions.Down, Directions.DownLeft, Directions.Left, Directions.UpLeft
            };
            return compass[(int)Math.Floor(a / 45 + 0.5f) % 8];
        }
        if (a > 315 || a < 45)
        {
            return Directions.Up;
        }
        if (a < 135)
        {
            return Directions.Right;
        }
        if (a <= 225)
        {
            return Directions.Down;
        }
        return Directions.Left;
    }

    /// <summary>
    /// The shortest absolute difference between two angles, from 0 to 180: 350 and 10 are 20
    /// apart.
    /// </summary>
    public static float AngleDistance(float a, float b)
    {
        float difference = Math.Abs(a - b) % 360;
        return difference > 180 ? 360 - difference : difference;
    }

    /// <summary>
    /// Brings any angle into the range 0 (inclusive) to 360 (exclusive).
    /// </summary>
    static float NormalizeAngle(float angle)
    {
        float a = angle % 360;
        if (a < 0)
        {
            a += 360;
        }
        if (a >= 360)
        {
            a -= 360;
        }
        return a;
    }
}
