/*
 * Marks a point in a cutscene. Its position is the centre of a 640×360 view, scaled down by Zoom,
 * and ViewRect gives the area that is visible. Reading ViewRect refreshes the cached edges and
 * corners. CorrectLayout and the gizmo helpers use those cached values, so ViewRect must be read
 * first. CorrectLayout moves the object so the cached rect fits inside the area from −320 to 320
 * by −180 to 180. At Zoom 1.5 or more, the vertical limit it uses is 128 instead.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Cutscene
{
    public class CutsceneZoomPoint : MonoBehaviour
    {
        private const int ScreenWidth = 640, ScreenHeigth = 360;
        private bool _locOutArea;
        private Vector3 _lb;
        private Vector3 _lt;
        private Vector3 _rb;
        private Vector3 _rt;
        private float _x1;
        private float _x2;
        private float _y1;
        private float _y2;
        public float Zoom = 1f;
        public bool ConsideringLines = true;
        /// <summary>
        /// Half of the 640×360 screen. The allowed area runs from −x to x and from −y to y.
        /// </summary>
        private float x = 320;
        private float y = 180;

        public Vector3 Location
        {
            get { return gameObject.transform.position; }
            private set { gameObject.transform.position = value; }
        }

        public Rect ViewRect
        {
            get
            {
                // For example, Zoom 2 at (100, 0) gives a 320×180 size, so the rect runs from −60
                // to 260 in x and from −90 to 90 in y.
                CalcViewRect(Location, RectSize);
                return new Rect(_x1, _y1, _x2 - _x1, _y2 - _y1);
            }
        }


        public Vector2 RectSize
        {
            get
            {
                // Zoom 0 means full screen. The int cast truncates: Zoom 1.5 gives 426×240.
                return Zoom == 0 ? new Vector2(ScreenWidth, ScreenHeigth) : new Vector2((int)(ScreenWidth /Zoom), (int)(ScreenHeigth / Zoom));
            }
        }

        private void ChickOutArea()
        {
            // True if any edge lies outside the ±320 by ±180 area. DrawRect and the diagonals then
            // switch to warning colours.
            _locOutArea = _x1 > x || _x1 < -x || _x2 > x || _x2 < -x || _y1 > y || _y1 < -y || _y2 > y || _y2 < -y;
        }

        public void CorrectLayout()
        {
            // At strong zoom the vertical limit is lowered by 52 units for this call only.
            float y = this.y;
            if (Zoom >= 1.5)
                y -= 52f;
            if (_x1 < -x)
            {
                // Uses the cached edges and does not recompute them between shifts. For example,
                // _x1 = −400 moves the point 80 right. A rect wider than 640 meets both x checks.
                Location = new Vector2(Location.x + (-x - _x1), Location.y);
            }
            if (_x2 > x)
            {
                Location = new Vector2(Location.x - (_x2 - x), Location.y);
            }
            if (_y1 < -y)
            {
                Location = new Vector2(Location.x, Location.y + (-y - _y1));
            }
            if (_y2 > y)
            {
                Location = new Vector2(Location.x, Location.y - (_y2 - y));
            }
        }

        private void CalcViewRect(Vector3 center, Vector2 size)
        {
            _x1 = center.x - size.x / 2f;
            _y1 = center.y - size.y / 2f;
            _x2 = center.x + size.x / 2f;
            _y2 = center.y + size.y / 2f;
            // _lb and _lt take the right edge _x2, while _rb and _rt take the left edge _x1.
            _lb = new Vector3(_x2, _y1, center.z);
            _lt = new Vector3(_x2, _y2, center.z);
            _rb = new Vector3(_x1, _y1, center.z);
            _rt = new Vector3(_x1, _y2, center.z);
            
        }

        private void DrawRect()
        {
            Gizmos.color = _locOutArea ? new Color(1f, 0f, 0f, 1f) : new Color(0, 1, 1, 1);
            Gizmos.DrawLine(_lb, _lt);
            Gizmos.DrawLine(_rb, _rt);
            Gizmos.DrawLine(_lt, _rt);
            Gizmos.DrawLine(_lb, _rb);
        }
        private void DrawDiagonals()
        {
            Gizmos.color = _locOutArea ? new Color(0.75f, 0.5f, 0.25f, 0.25f) : new Color(1, 0, 1, 0.25f);
            Gizmos.DrawLine(_lb, _rt);
            Gizmos.DrawLine(_rb, _lt);
        }
        private void DrawLines()
        {
            // 14.5% of the rect height, for example 52.2 for a 360-high rect. This changes the
            // cached corners in place, so later rect draws use the shrunk corners until the next
            // CalcViewRect.
            float per = 0.145f*(_y2-_y1);
            _lt.y -= per;
            _lb.y += per;
            _rt.y -= per;
            _rb.y += per;
            
            Gizmos.color = _locOutArea ? new Color(0.75f, 0.5f, 0.25f, 0.5f) : new Color(0f, 0.75f, 0.75f, 0.5f);
            Gizmos.DrawLine(_lt, _rt);
            Gizmos.DrawLine(_lb, _rb);
        }
    }
}
