namespace Assets.Scripts.Core.GameObjectManager
{
    /// <summary>
    /// Layer masks for the physics searches (Physics.OverlapSphere and ray casts). NPCs are on
    /// layer 9 (the 512 that the NPC searches use) and the player on layer 11, so both together
    /// are 2560, the default mask of the scene objects' NPC searches.
    /// </summary>
    public static class Layers
    {
        public const int GENERIC_NPC_MASK = 1 << 9;
        public const int PLAYER_MASK = 1 << 11;
    }
}
