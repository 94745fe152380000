namespace Assets.Scripts.Core.GameObjectManager
{
    /// <summary>
    /// Layer masks for the scene objects' searches of NPCs and the player. NPCs are on layer 9 (the
    /// mask 512 of the game's NPC searches); the player's layer 11 is a plain choice among the
    /// layers (9, 11, 12) of the traps' search mask 6656.
    /// </summary>
    public static class Layers
    {
        public const int GENERIC_NPC_MASK = 1 << 9;
        public const int PLAYER_MASK = 1 << 11;
    }
}
