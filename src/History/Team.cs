/*
 * Serializable per-team match record of name, colour, score, possession and rank. Inside the
 * History namespace, it hides the global Team enum.
 */
using System;
using UnityEngine;

namespace History
{
    [Serializable]
    public struct Team
    {
        public string Name;
        public Color Color;
        public int Score;
        public float Possession;
        public int Rank;
    }
}
