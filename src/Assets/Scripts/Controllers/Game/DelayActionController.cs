/*
 * Throttles an action: ActionAvailable returns true once every max + 1 calls. With max 3 the calls
 * return false, false, false, true, then repeat; with max 0 every call returns true.
 */
namespace Assets.Scripts.Controllers.Game
{
    public class DelayActionController
    {
        private int index = 0;
        /// <summary>
        /// The constructor replaces this default.
        /// </summary>
        private int max = 10000;

        public DelayActionController(int max)
        {
            this.max = max;
        }

        public bool ActionAvailable()
        {
            if (index < max)
            {
                index++;
                return false;
            }
            else
            {
                index = 0;
                return true;
            }
        }
    }
}
