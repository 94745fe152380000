// The game's switch shared by every particle emitter and particle.
namespace Assets.Scripts.Core.ParticlesSystem
{
    public static class EmitterGlobalData
    {
        /// <summary>
        /// While true, no particle moves, recolors or ages.
        /// </summary>
        public static bool FreezeEmmiter;
    }
}
