using System.Collections.Generic;
using System.Linq;
using System;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    /// <summary>
    /// Панорамирующая анимация
    /// </summary>
    public class NeonDfAnim
    {
        /// <summary>
        /// Кадры анимации. Можно задать вручную или сгенерировать автоматом из панорамы
        /// </summary>
        public List<NeonDfBox.LightEn[,]> Frames { get; private set; }
        /// <summary>
        /// Frames per second, or playback step, passed through to the copy made by SwithColors; 20
        /// by default.
        /// </summary>
        public int Rate { get; set; }
        public string Name { get; set; }

        // свойства для панорам и заданных вручную анимаций
        public bool IsPanorama { get; private set; }
        /// <summary>
        /// Панорама 7х?, из которой строятся кадры бегущей строки и сообщений
        /// </summary>
        public NeonDfBox.LightEn[,] Panorama { get; private set; }

        public bool IsMessage { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// The list is stored as given, so later edits made through the indexer change the caller's
        /// list as well.
        /// </summary>
        public NeonDfAnim(List<NeonDfBox.LightEn[,]> frames, int rate = 20)
        {
            this.IsPanorama = false;
            this.IsMessage = false;
            this.Frames = frames;
            this.Rate = rate;
        }

        /// <summary>
        /// Анимация с заранее подготовленной панорамой. которая панорамируется
        /// </summary>
        /// <param name="panoram">Панорама</param>
        public NeonDfAnim(NeonDfBox.LightEn[,] panoram, int rate = 20)
        {
            this.IsPanorama = true;
            this.IsMessage = false;
            this.Panorama = panoram;
            this.Rate = rate;
            Frames = FramesFromPanorama();
        }

        /// <summary>
        /// Бегущая сторка - создается на основе заданного текста
        /// </summary>
        /// <param name="message">Текст</param>
        public NeonDfAnim(string message, int rate = 20)
        {
            IsMessage = true;
            IsPanorama = true;
            this.Rate = rate;
            this.Message = message;
            Name = message;
            Panorama = PanoramaFromMessage();
            Frames = FramesFromPanorama();
        }

        /// <summary>
        ///  Кол-во кадров анимации
        /// </summary>
        /// <returns></returns>
        public int FramesCount()
        {
            return Frames == null ? 0 : Frames.Count;
        }

        /// <summary>
        /// Кадр  анимации с указанным индексом
        /// </summary>
        /// <param name="i">Индекс кадра</param>
        /// <returns></returns>
        public NeonDfBox.LightEn[,] this[int i]
        {
            get { return Frames[i]; }
            set { Frames[i] = value; }
        }

        /// <summary>
        /// Сдвигает цвета в анимации
        /// </summary>
        /// <param name="shiftStep">Шаг сдвига</param>
        /// <returns></returns>
        public NeonDfAnim SwithColors(int shiftStep)
        {
            // Builds a new animation from the recolored frames through the frame-list constructor,
            // so the copy is neither a panorama nor a message and has no Name.
            var frames = Frames.Select(frame => NeonDfBox.SwitchColors(frame, shiftStep)).ToList();
            return new NeonDfAnim(frames, Rate);
        }

        #region privates
        /// <summary>
        /// Создает анимацию на основе панорамы
        /// </summary>
        /// <returns></returns>
        private List<NeonDfBox.LightEn[,]> FramesFromPanorama()
        {
            var frames = new List<NeonDfBox.LightEn[,]>();
            int j = 0;

            // Width+6 frames, so the last panorama column scrolls right through to the leftmost
            // cell. For example, a 10-column panorama gives 16 frames, and the last one holds
            // column 9 at the left with the rest set to None.
            for (int i = 0; i < Panorama.GetLength(1) + 6; i++)
            {
                var frame = new NeonDfBox.LightEn[7, 7];
                // Frame i is rebuilt from scratch by replaying i one-column shifts, so it ends
                // showing panorama columns i-6..i left to right.
                SetLastCol(frame, 0);
                for (int k = 1; k <= j; k++)
                    ShiftAndSetCol(frame, k);
                j++;
                frames.Add(frame);
            }

            return frames;
        }

        /// <summary>
        /// Устанавливает последний столбец из панорамы
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="col">Индекс столбца</param>
        private void SetLastCol(NeonDfBox.LightEn[,] frame, int col)
        {
            const int lastColIndex = 7 - 1;
            for (int i = 0; i < 7; i++)
            {
                // Column indexes past the panorama width light nothing, which empties the board at
                // the end of the scroll.
                frame[i, lastColIndex] = col < Panorama.GetLength(1) ? Panorama[i, col] : NeonDfBox.LightEn.None;
            }
        }

        /// <summary>
        /// Сдвигает (мимикрует предыдущие) столбцы панорамы
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="col">Индекс столбца</param>
        private void ShiftAndSetCol(NeonDfBox.LightEn[,] frame, int col)
        {
            // Net effect is to shift every column one cell left and put panorama column col in the
            // rightmost cell; the temporary writes into cells 1..5 are overwritten on the next
            // pass.
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    frame[j, i] = frame[j, i + 1];
                    frame[j, i + 1] = col < Panorama.GetLength(1) ? Panorama[j, col] : NeonDfBox.LightEn.None;
                }
            }
        }

        /// <summary>
        /// Создает панораму на основе Message
        /// </summary>
        /// <returns></returns>
        private NeonDfBox.LightEn[,] PanoramaFromMessage()
        {
            // Starts with width 0 and grows by one glyph plus one spacing glyph per character.
            NeonDfBox.LightEn[,] panor = new NeonDfBox.LightEn[7, 0];
            var dict = NeonDfData.AllChars();
            // Upper-casing lets the glyph table hold one case only. The table must contain '_',
            // used for unknown characters, and ' ', used as spacing, or the lookup throws
            // KeyNotFoundException.
            var messUp = Message.ToUpper();
            foreach (var ch in messUp)
            {
                panor = dict.ContainsKey(ch) ? CombinePanoramas(panor, dict[ch]) : CombinePanoramas(panor, dict['_']);
                panor = CombinePanoramas(panor, dict[' ']);
            }
            return panor;
        }

        /// <summary>
        /// Создает одну панораму из 2-х
        /// </summary>
        /// <param name="pan1"></param>
        /// <param name="pan2"></param>
        /// <returns></returns>
        static private NeonDfBox.LightEn[,] CombinePanoramas(NeonDfBox.LightEn[,] pan1
            , NeonDfBox.LightEn[,] pan2)
        {
            // Both inputs must have 7 rows; columns of pan2 are appended after those of pan1.
            NeonDfBox.LightEn[,] panCom = new NeonDfBox.LightEn[7, pan1.GetLength(1) + pan2.GetLength(1)];
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < pan1.GetLength(1); j++)
                    panCom[i, j] = pan1[i, j];

                for (int j = 0; j < pan2.GetLength(1); j++)
                    panCom[i, j + pan1.GetLength(1)] = pan2[i, j];
            }

            return panCom;
        }
        #endregion
    }

}
