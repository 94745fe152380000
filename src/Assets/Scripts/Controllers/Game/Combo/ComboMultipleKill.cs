namespace Assets.Scripts.Controllers.Game.Combo
{
    public class ComboMultipleKill : ComboBase
    {
        /// <summary>
        /// Replaces the base countdown of 100 and its fixed length with 2000, shortened by 20 per
        /// kill.
        /// </summary>
        private const int TIMER_DURATION = 2000;
        private const int TIMER_DURATION_MOD = 20;
        /// <summary>
        /// Points per kill, e.g. 3 kills score 150.
        /// </summary>
        private const int POINTS = 50;

        public override void Init(ComboTypeE type, string subtype = "")
        {
            base.Init(type, subtype);
            timerDuration = TIMER_DURATION;
            timerMod = TIMER_DURATION_MOD;
            points = POINTS;

        }
    }
}
