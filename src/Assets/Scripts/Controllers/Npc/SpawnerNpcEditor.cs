/*
 * Declares an empty SpawnerNpcEditor class with no members.
 */
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerNpcEditor
    {
    }
}
