/*
 * An item type for NPCs that adds nothing to ItemTemplate and forwards both constructors
 * unchanged.
 */
using Assets.Scripts.Npc;

namespace Assets.Scripts.Item
{
    public class NpcItem : ItemTemplate
    {
        public NpcItem(NpcBase npc)
            : base(npc)
        {

        }
        public NpcItem(ItemTidE tid, ItemFaceE face)
            : base(tid, face)
        {

        }
    }
}
