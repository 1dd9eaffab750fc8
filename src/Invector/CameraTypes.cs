/*
 * Plain value holders for camera geometry: three vertical points of a box, the four corners of a
 * clip plane, and a bit-flag set of box points.
 */
using System;
using UnityEngine;

namespace Invector
{
    public struct BoxPoint
    {
        public Vector3 top;
        public Vector3 center;
        public Vector3 bottom;
    }

    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

    [Flags]
    public enum HitBarPoints
    {
        /// <summary>
        /// Values are powers of two, so Top | Bottom combine to 5 without clashing; None (0)
        /// selects no point.
        /// </summary>
        None = 0,
        Top = 1,
        Center = 2,
        Bottom = 4,
    }
}
