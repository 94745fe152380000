/*
 * Moves and zooms the cutscene camera between named focus points read from the cutscene's
 * FocusPoints children. Init stores each point by GameObject name and snaps to the one named Start
 * if it exists. ZoomToPoint records a target and tweens zoom and position in parallel with
 * HOTween, setting IsZoomed when the move tween completes. ResetZoom and Destruct place the camera
 * directly, without tweening.
 */
namespace Assets.Scripts.Cutscene.Controllers
{
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.SpriteManager;
    using Holoville.HOTween;
    using Holoville.HOTween.Core.Easing;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class CutsceneZoomController
    {
        private static GameObject _cutScene;
        private static tk2dCamera _cameraZoom;
        /// <summary>
        /// Keyed by child GameObject name, so a second child with the same name makes
        /// Dictionary.Add throw during Init.
        /// </summary>
        private static Dictionary<string, CutsceneZoomPoint> ZoomPoints { get; set; }

        private static float _zoom = 1;
        /// <summary>
        /// Every position set here uses z of -10, so only the x and y of a point are used.
        /// </summary>
        private static Vector3 _loc = new Vector3(0, 0, -10);
        private static float _zoomDuration = 1;
        private static float _moveDuration = 1;
        private static EaseType _zoomEase = EaseType.EaseInOutSine;
        public static bool IsZoomed = false;

        public static void Init(tk2dCamera camera, GameObject cut)
        {

            _cameraZoom = camera;
            _cutScene = cut;

            GameObject zoomPoints = _cutScene.GetChildByName("FocusPoints");
            List<GameObject> points = zoomPoints.GetAllChilds();

            ZoomPoints = new Dictionary<string, CutsceneZoomPoint>();

            points.ForEach(e=> ZoomPoints.Add(e.name.ToString(), e.GetComponent<CutsceneZoomPoint>()));
            
            if (ZoomPoints.ContainsKey("Start"))
                ZoomIn(ZoomPoints["Start"]);
        }

        /// <summary>
        /// Snaps straight to zoom 1 at (0, 0, -10) with no tween and zeroes the stored durations.
        /// Exceptions, such as one raised before Init, are dropped.
        /// </summary>
        public static void ResetZoom()
        {
            _zoomDuration = 0;
            _moveDuration = 0;
            _zoom = 1;
            _loc = new Vector3(0, 0, -10);

            try
            {
                _cameraZoom.ZoomFactor = _zoom;
                _cameraZoom.transform.position = _loc;
            }
            catch { }
        }

        /// <summary>
        /// Applies the point at once and leaves the stored tween settings and IsZoomed untouched.
        /// </summary>
        public static void ZoomIn(CutsceneZoomPoint zoomPoint)
        {
            _cameraZoom.ZoomFactor = zoomPoint.Zoom;
            _cameraZoom.transform.position = new Vector3(zoomPoint.Location.x, zoomPoint.Location.y, -10);
        }

        /// <summary>
        /// zoom and move are tween durations for the zoom factor and the position. An unknown name
        /// is logged and leaves IsZoomed false.
        /// </summary>
        public static void ZoomToPoint(string pointName, float zoom, float move, EaseType ease)
        {
            IsZoomed = false;
            if (!ZoomPoints.ContainsKey(pointName))
            {
                Debug.Log("<color=red>ZoomPoint not found: </color>" + pointName);
                return;
            }
            var point = ZoomPoints[pointName];

            _zoomDuration = zoom;
            _moveDuration = move;
            _zoomEase = ease;
            _zoom = point.Zoom;
            _loc = new Vector3(point.Location.x, point.Location.y, -10);

            TweenZoom();
        }

        private static void TweenZoom()
        {
            var s = new Sequence();
            try
            {
                s.Insert(0, HOTween.To(_cameraZoom, _zoomDuration, new TweenParms()
                    .Prop("ZoomFactor", _zoom)
                    .Ease(_zoomEase)));
                // Only this tween has OnComplete, so IsZoomed turns true when the move ends even
                // if the zoom runs longer, for example move 1 and zoom 2.
                s.Insert(0, HOTween.To(_cameraZoom.transform, _moveDuration, new TweenParms()
                    .Prop("position", _loc)
                    .Ease(_zoomEase)
                    .OnComplete(ZoomTweenComplete)));                
                s.Play();
            }
            catch
            {
                s.Kill();
            }
        }

        private static void ZoomTweenComplete()
        {
            IsZoomed = true;
        }

        /// <summary>
        /// Snaps back to Start before clearing the points, so Init must run again before
        /// ZoomToPoint can find any point.
        /// </summary>
        internal static void Destruct()
        {
            IsZoomed = false;

            if (ZoomPoints.ContainsKey("Start"))
                ZoomIn(ZoomPoints["Start"]);

            ZoomPoints.Clear();
        }
    }
}
