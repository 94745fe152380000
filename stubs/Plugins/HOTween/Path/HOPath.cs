// Stand-in for HOTween's path component and path plug-in: HOPath holds the points of a path drawn
// in the scene (world positions); MakePlugVector3Path makes the value that, tweened into
// "position", moves the target along those points at an even speed, turned to face its way when
// OrientToPath is set.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public List<Vector3> points = new List<Vector3>();

        /// <summary>A path with no points drawn (its points are content) keeps the object where it is.</summary>
        public PlugVector3Path MakePlugVector3Path()
        {
            return new PlugVector3Path(points.Count > 0 ? points : new List<Vector3> { transform.position });
        }
    }

    public class PlugVector3Path
    {
        private readonly Vector3[] _points;
        private readonly float[] _lengths;
        private readonly float _total;
        internal bool orientToPath;

        public PlugVector3Path(IEnumerable<Vector3> points)
        {
            _points = new List<Vector3>(points).ToArray();
            _lengths = new float[_points.Length];
            for (int i = 1; i < _points.Length; i++)
            {
                _total += Vector3.Distance(_points[i - 1], _points[i]);
                _lengths[i] = _total;
            }
        }

        public PlugVector3Path OrientToPath()
        {
            orientToPath = true;
            return this;
        }

        /// <summary>The point at that part (0..1) of the path's length.</summary>
        internal Vector3 GetPoint(float part)
        {
            if (_points.Length == 1 || _total <= 0f)
                return _points[0];
            float distance = Mathf.Clamp01(part) * _total;
            int i = 1;
            while (i < _points.Length - 1 && _lengths[i] < distance)
                i++;
            float segment = _lengths[i] - _lengths[i - 1];
            float t = segment <= 0f ? 1f : (distance - _lengths[i - 1]) / segment;
            return Vector3.Lerp(_points[i - 1], _points[i], t);
        }
    }
}
