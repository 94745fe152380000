/*
 * Gives the player the item in spawnedItem when used, then flies three copies of its icon into the
 * inventory screen. Neither spawnedItem nor itemSpawner is set in this class, and Use does nothing
 * beyond base.Use and hiding sprites unless itemSpawner is true. With the flag set, Use unlocks
 * the item in save data if present, queues a drop of the first inventory item whose CheckUseCount
 * passes, shows the find dialog, adds the item and starts the tween. ShowItemInventory runs when
 * the tween completes.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;

namespace Assets.Scripts.SceneObjects
{
	public class UObjItemSpawnerAi : UObjectBase
	{
		private GameObject itemContainer;
		/// <summary>
		/// Executes the delayed drop queued in Use.
		/// </summary>
		TaskExecutor taskMAnager = new TaskExecutor();

		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);

			Normal.SetActive(true);
			HighLight.SetActive(false);

			AddTimer(RefreshRateSearch, SearchPlayerInRange);
			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("Get item");
		}

		public override void Use()
		{
			base.Use();

			Normal.SetActive(false);
			HighLight.SetActive(false);

			if (this.itemSpawner)
			{
				if (SaveGameController.Instance.GetSaveGameData() != null)
				{
					SaveGameController.Instance.GetSaveGameData().OpenItem(spawnedItem);
					SaveGameController.Instance.Save();
				}

				// The break means at most one drop is queued per use, after a pause of 10.
				foreach (var item in NpcController.GetPlayer().GetInventory().GetInventoryList())
				{
					if (item == null) continue;
					if (item.CheckUseCount())
					{
						taskMAnager.Pause(10);
						taskMAnager.AddInstantTask(new TaskAction(() =>
						{
							NpcController.GetPlayer().BaseAiComp.DropItemSpawner(item.GetItemTid());
						}));
						break;
					}
				}

				GameController.Instance.findItemController.Show(spawnedItem);
				NpcController.GetPlayer().GetInventory().AddItem(spawnedItem);
				MoveTo();

				// Only a spawner named InvisibleItemSpawner also reports the item as taken from
				// the merchant.
				if (this.Clip.name.Equals("InvisibleItemSpawner"))
				{
					NpcController.Instance.TakeItemFromMerchant();
				}
			}
		}

		private void OnDestroy()
		{
			Destruct();
		}

		private void MoveTo()
		{
			this.itemContainer = new GameObject();
			this.itemContainer.SetActive(true);

			GOManager.SetParent(GameController.Instance.GuiContainer, this.itemContainer);
			GOManager.SetPosition(this.itemContainer, new Vector2(this.Clip.transform.position.x, this.Clip.transform.position.y + 7), false);

			// Three copies are offset by (0,0), (1,-1) and (2,-2), and z rises by 0.0001 each time
			// so every copy has its own depth.
			float Z = 0.0001f;
			int X = 0, Y = 0;
			for (int i = 0; i < 3; ++i)
			{
				GameObject Item = GOManager.LoadFromResources("Items/" + this.spawnedItem);
				tk2dBaseSprite sprite = GOManager.GetChildByName(Item, "Normal").GetComponent<tk2dBaseSprite>();
				sprite.scale = new Vector3(1f, 1f, 1f);
				sprite.color = new Color32(255, 255, 255, 255);

				GOManager.SetParent(this.itemContainer, Item);
				GOManager.SetPosition(Item, new Vector3(X, Y, Z), true);
				Z += 0.0001f;
				++X;
				--Y;
			}

			// Takes 1.5 seconds to reach the item's global inventory position, with exponential
			// ease-in.
			HOTween.To(this.itemContainer.transform, 1.5f, new TweenParms()
				.Prop("position", GameController.Instance.GetScreenInventory().getGlobalPosition(this.spawnedItem))
				.Ease(EaseType.EaseInExpo)
				.OnComplete(new TweenDelegate.TweenCallback(ShowItemInventory))
			);
		}
		
		private void ShowItemInventory()
		{
			GameController.Instance.GetScreenInventory().ShowItem(this.spawnedItem);
				
			// The container is deactivated once the inventory shows the item.
			this.itemContainer.SetActive(false);
		}
	}
}
