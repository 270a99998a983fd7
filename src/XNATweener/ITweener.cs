using System;

using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Represents an end event handler.
    /// </summary>
    public delegate void EndHandler();

    /// <summary>
    /// Represents a handler that receives the new tweened position.
    /// </summary>
    public delegate void PositionChangedHandler<T>(T newPosition);

    /// <summary>
    /// Represents an easing function.
    /// </summary>
    public delegate float TweeningFunction(float timeElapsed, float start, float change, float duration);

    /// <summary>
    /// Common tween logic
    /// </summary>
    public interface ITweener
    {
        /// <summary>
        /// True if the tweener is running; false otherwise.
        /// </summary>
        [Obsolete("Use Playing property instead")]
        bool Running { get; }

        /// <summary>
        /// True if the tweener is playing; false otherwise.
        /// </summary>
        bool Playing { get; }

        /// <summary>
        /// Occurs when the tweening operation has ended.
        /// </summary>
        event EndHandler Ended;

        /// <summary>
        /// Calculates the next tween value.
        /// </summary>
        /// <param name="gameTime">The current GameTime object.</param>
        void Update(GameTime gameTime);

        /// <summary>
        /// Starts the tweening operation.
        /// </summary>
        [Obsolete("Use Play method instead")]
        void Start();

        /// <summary>
        /// Stops the tweening operation.
        /// </summary>
        [Obsolete("Use Pause method instead")]
        void Stop();

        /// <summary>
        /// Starts the tweening operation.
        /// </summary>
        void Play();

        /// <summary>
        /// Pauses the tweening operation.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resets the tweener without specifying a new target position.
        /// </summary>
        void Reset();

        /// <summary>
        /// Restarts the tweening operation from the beginning.
        /// </summary>
        void Restart();

        /// <summary>
        /// Reverses the existing tweening operation.
        /// </summary>
        void Reverse();
    }

    /// <summary>
    /// Tween logic for a typed position.
    /// </summary>
    public interface ITweener<T> : ITweener
    {
        /// <summary>
        /// The current tweened position.
        /// </summary>
        T Position { get; }

        /// <summary>
        /// Occurs when the position has changed.
        /// </summary>
        event PositionChangedHandler<T> PositionChanged;

        /// <summary>
        /// Resets the tweener towards a new target position.
        /// </summary>
        void Reset(T to);

        /// <summary>
        /// Resets the tweener towards a new target position over a duration.
        /// </summary>
        void Reset(T to, TimeSpan duration);

        /// <summary>
        /// Resets the tweener towards a new target position at a speed.
        /// </summary>
        void Reset(T to, float speed);

        /// <summary>
        /// Resets the tweener between two positions over a duration.
        /// </summary>
        void Reset(T from, T to, TimeSpan duration);

        /// <summary>
        /// Resets the tweener between two positions at a speed.
        /// </summary>
        void Reset(T from, T to, float speed);
    }
}
