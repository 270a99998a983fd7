using System;

using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Tweens a float from one value to another over a number of seconds with an easing function,
    /// reporting each new value, then ends.
    /// </summary>
    public class Tweener
    {
        float from;
        float change;
        float duration;
        float elapsed;
        TweeningFunction tweeningFunction;

        /// <summary>
        /// Occurs when the position has changed.
        /// </summary>
        public event PositionChangedHandler<float> PositionChanged;

        /// <summary>
        /// Occurs when the tweening operation has ended.
        /// </summary>
        public event EndHandler Ended;

        /// <summary>
        /// True once the target position has been reached.
        /// </summary>
        public bool HasEnded { get; private set; }

        public Tweener(float from, float to, float duration, TweeningFunction tweeningFunction)
        {
            this.from = from;
            this.change = to - from;
            this.duration = duration;
            this.tweeningFunction = tweeningFunction;
        }

        /// <summary>
        /// Calculates the next tween value.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (HasEnded)
                return;
            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (elapsed >= duration)
            {
                HasEnded = true;
                if (PositionChanged != null)
                    PositionChanged(from + change);
                if (Ended != null)
                    Ended();
            }
            else if (PositionChanged != null)
                PositionChanged(tweeningFunction(elapsed, from, change, duration));
        }
    }

    /// <summary>
    /// Eases out with a falling bounce on the target.
    /// </summary>
    public static class Bounce
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            if ((t /= d) < (1 / 2.75f))
                return c * (7.5625f * t * t) + b;
            if (t < (2 / 2.75f))
                return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + .75f) + b;
            if (t < (2.5f / 2.75f))
                return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + .9375f) + b;
            return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + .984375f) + b;
        }
    }

    /// <summary>
    /// Eases out with a spring that overshoots the target and settles on it.
    /// </summary>
    public static class Elastic
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            if (t == 0)
                return b;
            if ((t /= d) == 1)
                return b + c;
            float p = d * .3f;
            float s = p / 4;
            return (float)(c * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b);
        }
    }

    /// <summary>
    /// Moves at a constant speed.
    /// </summary>
    public static class Linear
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }
    }
}
