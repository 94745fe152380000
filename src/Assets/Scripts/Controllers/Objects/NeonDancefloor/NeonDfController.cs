using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    /// <summary>
    /// Plays the neon dance floor: its 49 NeonDfBox children, row by row, show the frames of the
    /// animations of NeonDfData one after another, in the list's order and again from the first,
    /// at the animation's rate in frames per second. TurnOff
    /// darkens every floor and stops it (a trap under the floor), TurnOff(false) lets it play on.
    /// </summary>
    public class NeonDfController : MonoBehaviour
    {
        private const int Size = 7;

        private static readonly List<NeonDfController> Floors = new List<NeonDfController>();

        public bool IsOff;

        private NeonDfBox[] _boxes;
        private List<NeonDfAnim> _anims;
        private NeonDfAnim _current;
        private int _anim = -1;
        private int _frame;
        private float _elapsed;

        void Awake()
        {
            Floors.Add(this);
        }

        void Start()
        {
            _boxes = GetComponentsInChildren<NeonDfBox>();
            _anims = NeonDfData.AllAnims();
            NextAnim();
        }

        void Update()
        {
            if (IsOff || _current == null)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            if (_elapsed < 1f / _current.Rate)
            {
                return;
            }
            _elapsed = 0;
            _frame++;
            if (_frame >= _current.FramesCount())
            {
                NextAnim();
                return;
            }
            ShowFrame(_current[_frame]);
        }

        void OnDestroy()
        {
            Floors.Remove(this);
        }

        public static void TurnOff(bool state)
        {
            foreach (var floor in Floors.ToList())
            {
                floor.IsOff = state;
                if (state && floor._boxes != null)
                {
                    floor.ShowFrame(new NeonDfBox.LightEn[Size, Size]);
                }
            }
        }

        private void NextAnim()
        {
            _anim = (_anim + 1) % _anims.Count;
            _current = _anims[_anim];
            _frame = 0;
            _elapsed = 0;
            if (_current.FramesCount() > 0)
            {
                ShowFrame(_current[0]);
            }
        }

        private void ShowFrame(NeonDfBox.LightEn[,] frame)
        {
            for (var i = 0; i < _boxes.Length && i < Size * Size; i++)
            {
                _boxes[i].SetLight(frame[i / Size, i % Size]);
            }
        }
    }
}
