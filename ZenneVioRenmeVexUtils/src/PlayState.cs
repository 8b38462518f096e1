using System;

namespace ZenneVio.RenmeVex.Utils
{
    public enum PlayState
    {
        Ready,
        Playing,
        Pause,
        Close
    }

    /// <summary>
    /// The player's new state, raised when it changes.
    /// </summary>
    public class Playparas : EventArgs
    {
        public Playparas(PlayState state)
        {
            CurrentState = state;
        }

        public PlayState CurrentState { get; private set; }
    }

    public static class MathAlgorithm
    {
        /// <summary>
        /// Euclid's greatest common divisor of a and b.
        /// </summary>
        public static int GreatestComDivisor(int a, int b, out int gcd)
        {
            while (b != 0)
            {
                int t = a % b;
                a = b;
                b = t;
            }
            gcd = Math.Abs(a);
            return gcd;
        }
    }
}
