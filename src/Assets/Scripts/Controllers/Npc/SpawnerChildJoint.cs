/*
 * Groups the NpcSpawner and ObjectSpawner components below one object so they can be fired
 * together. Init collects them, and ActivateSpawn then triggers either every spawner or one random
 * spawner of each kind. Before any choice, Unity's random generator is seeded with the game seed,
 * so a random pick repeats for the same seed. In the editor it draws lines from each direct child
 * to this object.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	[ExecuteInEditMode]
	public class SpawnerChildJoint : MonoBehaviour
	{
		private List<SpawnerNpc> _npcSpawnersList;
		private List<SpawnerObject> _objectSpawnersList;
		public bool DrawGizmos = true;
		public SpwanTypeE SpawnType;
		public bool SpawnOnAwake;

		public void Init()
		{
			_npcSpawnersList = new List<SpawnerNpc>();
			// GetComponentsInChildren also searches this GameObject itself, and by default skips
			// inactive children.
			_npcSpawnersList = base.gameObject.GetComponentsInChildren<SpawnerNpc>().ToList();
			_objectSpawnersList = new List<SpawnerObject>();
			_objectSpawnersList = base.gameObject.GetComponentsInChildren<SpawnerObject>().ToList();
		}

		private void OnDrawGizmos()
		{
			if (DrawGizmos)
			{
				Gizmos.color = new Color(1f, 0f, 1f);
				foreach (Transform item in base.transform)
				{
					// Child end at z 0, parent end at z 1.
					Gizmos.DrawLine(new Vector3(item.position.x, item.position.y, 0f), new Vector3(base.transform.position.x, base.transform.position.y, 1f));
				}
			}
		}

		public void ActivateSpawn()
		{
			// Reseeding on every call makes the OneRandom choice depend only on the game seed, not
			// on earlier random use.
			UnityEngine.Random.seed = GameController.Instance.GetCurrentGameSeed();
			if (_npcSpawnersList != null && _npcSpawnersList.Count > 0)
			{
				if (SpawnType == SpwanTypeE.EveryChild)
				{
					_npcSpawnersList.ForEach(delegate(SpawnerNpc e)
					{
						e.ActivateSpawn();
					});
				}
				else
				{
					// The upper bound is exclusive. With 3 spawners the index is 0, 1 or 2.
					int index = UnityEngine.Random.Range(0, _npcSpawnersList.Count);
					_npcSpawnersList[index].ActivateSpawn();
				}
			}
			if (_objectSpawnersList != null && _objectSpawnersList.Count > 0)
			{
				if (SpawnType == SpwanTypeE.EveryChild)
				{
					_objectSpawnersList.ForEach(delegate(SpawnerObject e)
					{
						e.ActivateSpawnCycle(string.Empty);
					});
				}
				else
				{
					int index2 = UnityEngine.Random.Range(0, _objectSpawnersList.Count);
					_objectSpawnersList[index2].ActivateSpawnCycle(string.Empty);
				}
			}
		}

		/// <summary>
		/// Init must have run first, or the lists are null.
		/// </summary>
		public void Destruct()
		{
			_npcSpawnersList.Clear();
			_npcSpawnersList = null;
			_objectSpawnersList.Clear();
			_objectSpawnersList = null;
		}

		public enum SpwanTypeE
		{
			EveryChild,
			OneRandom
		}
	}
}
