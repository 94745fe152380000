using UnityEngine;

namespace Assets.Scripts.Utilites.Math
{
    public static class MathHelper
    {
        /// <summary>
        /// Picks one of the values at random, each with a chance in proportion to its weight: with
        /// weights 20 and 60 the second comes up three times as often as the first.
        /// </summary>
        public static int BiasedRandom(int[] values, int[] weights)
        {
            int total = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                total += weights[i];
            }

            int roll = Random.Range(0, total);
            for (int i = 0; i < values.Length; i++)
            {
                if (roll < weights[i])
                    return values[i];
                roll -= weights[i];
            }

            return values[values.Length - 1];
        }
    }
}
