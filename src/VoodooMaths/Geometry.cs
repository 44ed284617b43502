using UnityEngine;

namespace VoodooMaths
{
    public static class Geometry
    {
        /// <summary>
        /// Tests segments A1-A2 and B1-B2 in the XZ plane (y is ignored). The crossing point lies on
        /// segment A; it stays Vector3.zero when they do not cross or are parallel.
        /// </summary>
        public static bool AreLineSegmentsCrossing(Vector3 _A1, Vector3 _A2, Vector3 _B1, Vector3 _B2, out Vector3 _Intersection)
        {
            _Intersection = Vector3.zero;

            float _ADirX = _A2.x - _A1.x, _ADirZ = _A2.z - _A1.z;
            float _BDirX = _B2.x - _B1.x, _BDirZ = _B2.z - _B1.z;
            float _Cross = _ADirX * _BDirZ - _ADirZ * _BDirX;
            if (Mathf.Abs(_Cross) < 1e-6f)
                return false;

            float _OffsetX = _B1.x - _A1.x, _OffsetZ = _B1.z - _A1.z;
            float _T = (_OffsetX * _BDirZ - _OffsetZ * _BDirX) / _Cross;
            float _U = (_OffsetX * _ADirZ - _OffsetZ * _ADirX) / _Cross;
            if (_T < 0f || _T > 1f || _U < 0f || _U > 1f)
                return false;

            _Intersection = _A1 + (_A2 - _A1) * _T;
            return true;
        }

        /// <summary>
        /// Intersection of the half-line from _LinePoint along _LineDirection with a plane. The point
        /// stays Vector3.zero when the line is parallel to the plane or meets it behind _LinePoint.
        /// </summary>
        public static bool LinePlaneIntersection(out Vector3 _Intersection, Vector3 _LinePoint, Vector3 _LineDirection, Vector3 _PlaneNormal, Vector3 _PlanePoint)
        {
            _Intersection = Vector3.zero;

            float _Facing = Vector3.Dot(_LineDirection, _PlaneNormal);
            if (Mathf.Abs(_Facing) < 1e-6f)
                return false;

            float _Distance = Vector3.Dot(_PlanePoint - _LinePoint, _PlaneNormal) / _Facing;
            if (_Distance < 0f)
                return false;

            _Intersection = _LinePoint + _LineDirection * _Distance;
            return true;
        }
    }
}
