/*
 * Turns a scroll-list UI clip into a palette entry for the level workshop. Clicking it switches
 * the workshop into wall or floor construction mode, changes the background, or spawns editable
 * items. Spawning walks the clip's "Item" container and each of its descendants. Every
 * SpawnerTarget, SpawnerObject, SpawnerNpc or WallItemConstructor component found is asked to
 * produce a live object, which is wrapped in a WorkshopEditItem and attached to the matching
 * workshop root. Spawned items are flagged as new, labelled and registered with
 * WorkshopController, and may be handed to the input controller for dragging. Init must have
 * succeeded before the label, button or container are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;
using Assets.Scripts.Workshop.FloorManager;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// One palette clip; the public spawner and component fields are assigned from outside, and
	/// which of them are set decides what ClickAction and SpawnItem do.
	/// </summary>
	public class ScrollItemBase
	{	

		public enum ItemTypeE
		{
			Unidentified,	// тип не указан
			UsableObjectItem,	// использующийся UObject
			NodeItem, 			// нод врага или монетки
			NpcSpawnerItem, 	// нод спавнера NPC
			DecorationsItem, 	// украшения
			BackgroundItem, 	// обои
			WallItem, 			// стена
			FloorItem, 			// пола

		}

		/// <summary>
		/// Read from the container's WorkshopSelectorObject and left empty when there is none;
		/// UpdateItemLabel labels spawned items only when this holds Items.
		/// </summary>
		private List<WorkshopSelectorObject.TypeGroupE> _bookmarkType = new List<WorkshopSelectorObject.TypeGroupE>();
		/// <summary>
		/// Stays DecorationsItem until SetType is called; only WallItem, FloorItem and
		/// BackgroundItem change ClickAction's branch.
		/// </summary>
		private ItemTypeE _itemType = ItemTypeE.DecorationsItem;

		public GameObject Clip;
		private UILabel _label;
		public GameObject ItemContainer;

		public SpawnerTarget SpawnerTarget;
		public SpawnerObject SpawnerObjComp;
		public SpawnerNpc SpawnerNpcComp;
		public WorkshopBackgroundMono BackgroundComp;
		public WallItemConstructor WallComp;

		public bool Locked = false;

		private bool _isInit = false;

		private readonly ButtonBase _button = new ButtonBase();
		/// <summary>
		/// Decides whether spawned items go to DragNewObject; taken from SpawnItem's argument, but
		/// conversion forces it to false for wall and floor entries.
		/// </summary>
		private bool _dragOnCreate = true;

		public ScrollItemBase(GameObject clip)
		{
			Init(clip);
		}

		/// <summary>
		/// A null clip returns early, leaving no button wired and _isInit false. The clip needs
		/// children named "Item" and "Label", the latter with a UILabel, or this throws.
		/// UpdateScrollItemToType runs last, after the button and bookmark list are set.
		/// </summary>
		public void Init(GameObject clip)
		{
			if (clip == null)
			{
				return;
			}
			Clip = clip;

			var button = clip.GetComponent<UIButton>();

			ItemContainer = clip.GetChildByName("Item");
			_label = clip.GetChildByName("Label").GetComponent<UILabel>();

			var SelectorObject = ItemContainer.GetComponent<WorkshopSelectorObject>();

			if(SelectorObject != null)
			{
				_bookmarkType = SelectorObject.listGroup;
			}




			_button.Init(button, ClickAction);
			_isInit = true;

			WorkshopScrollItemController.UpdateScrollItemToType(this);
		}

		public List<WorkshopSelectorObject.TypeGroupE> GetBookmarksList()
		{
			return _bookmarkType;
		}

		public ItemTypeE GetItemType()
		{
			return _itemType;
		}

		public string GetName()
		{
			return _label.text;
		}

		/// <summary>
		/// The duplicate clip goes through Init again, so the copy starts with default type, lock
		/// state and null spawner fields; none of these are carried over from this instance.
		/// </summary>
		public ScrollItemBase GetCopy()
		{
			var copy = new ScrollItemBase(UnityEngine.Object.Instantiate(Clip) as GameObject);
			return copy;
		}

		public void SetType(ItemTypeE type)
		{
			_itemType = type;
		}

		public void SetLabel(string text)
		{
			_label.text = text;
		}

		/// <summary>
		/// Closes the context menu first; wall and floor entries enter their construct mode and
		/// register this entry as the sample, background entries swap the level background, and
		/// every other type spawns.
		/// </summary>
		public void ClickAction()
		{
			WindowsController.HideWindow(WindowsController.WindowTidE.ContexMenu);
			if (_itemType == ItemTypeE.WallItem)
			{
				WorkshopInputController.EnterWallConstructMode(true);
				WallConstructorController.SetWallSample(this);
			}
			else if (_itemType == ItemTypeE.FloorItem)
			{
				WorkshopInputController.EnterFloorConstructMode(true);
				FloorConstructController.SetFloorSample(this);
			}
			else if (_itemType == ItemTypeE.BackgroundItem)
			{
				ChangeBackground();

			}
			else
			{
				SpawnItem();
			}
		}

		private void ChangeBackground()
		{
			// Requires BackgroundComp to be set; a null one throws here.
			ApploaderWorkshop.ChangeBackground(BackgroundComp.LevelTid); 

		}

		/// <summary>
		/// Создаёт дочерней объект всему списку итемов, и оповещает WorkshopControler о новой созданной обьекте, к-щемся выделенным
		/// </summary>
		public List<WorkshopEditItem> SpawnItem(bool dragOnComplete = true)
		{	
			var items = new List<WorkshopEditItem>();

			// The drag copy and selection are cleared before anything else, so the early returns
			// for the file entries below still clear them.
			WorkshopInputController.DeleteItemDragCopy();

			WorkshopController.DeselectAll(false);

			_dragOnCreate = dragOnComplete;

			// Entries whose spawner is named "_load" or "_save" act as file commands with a fixed
			// title and description, spawn nothing and return an empty list.
			if (SpawnerObjComp != null && SpawnerObjComp.Name == "_load")
			{
				WorkshopFileController.SaveAndPublish("Title", "Description");
				return items;
			}

			if (SpawnerObjComp != null && SpawnerObjComp.Name == "_save")
			{
				WorkshopFileController.Save("Title", "Description");
				return items;
			}

			items.AddRange(Spawnchilds());

			// Caching, registration and dragging happen only when at least one item was produced;
			// the depth reset below runs regardless and does nothing on an empty list.
			if (items.Count > 0)
			{
				items.ForEach((e) =>
					{
						e.GetData().IsNewlyCreated = true;
						e.GetData().UpdateSpawnerData();

						UpdateItemLabel(e);
					});

				WorkshopController.AddToLastSpawnedCache(this);

				WorkshopController.AddNewEditItem(items);

				if (_dragOnCreate)
				{
					WorkshopInputController.DragNewObject(items);
				}
			}

			items.ForEach((e) =>
				{
					e.ChangeDepth(0);
				});

			return items;
		}

		/// <summary>
		/// Copies this entry's UI label text onto the spawned clip's "Label" text mesh and its
		/// "Shadow" child, only for entries bookmarked as Items that have a SpawnerObject.
		/// </summary>
		private void UpdateItemLabel(WorkshopEditItem item)
		{
			if(_bookmarkType.Contains(WorkshopSelectorObject.TypeGroupE.Items))
			{
				var label = item.Clip.GetChildByName("Label").GetComponent<tk2dTextMesh>();
				
				if(label != null && SpawnerObjComp != null)
				{
					label.gameObject.SetActive(true);
					var shadow = label.gameObject.GetChildByName("Shadow").GetComponent<tk2dTextMesh>();
					shadow.text = label.text = _label.text;
				}
			}
		}

		/// <summary>
		/// The container itself is converted without offset and comes first; its descendants are
		/// gathered depth-first into a separate list that is appended afterwards.
		/// </summary>
		private List<WorkshopEditItem> Spawnchilds()
		{
			List<WorkshopEditItem> list = new List<WorkshopEditItem>();

			ConvertClipToItem(ItemContainer, ref list);

			var temp = new List<WorkshopEditItem>();
			foreach (Transform child in ItemContainer.transform)
			{
				ConvertChilds(child.gameObject, ref temp);
			}

			list.AddRange(temp);

			return list;
		}

		/// <summary>
		/// Depth-first, a parent before its children; each descendant is converted with setOffset
		/// true.
		/// </summary>
		private void ConvertChilds(GameObject clip, ref List<WorkshopEditItem> list)
		{
			ConvertClipToItem(clip.gameObject, ref list, true);
			foreach (Transform child in clip.transform)
			{
				ConvertChilds(child.gameObject, ref list);
			}
		}
		/// <summary>
		/// конвертирует обьекты в список на рабочей пааели Workshoʼа
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="list">List.</param>
		/// <param name="setOffset">If set to <c>true</c> has parent.</param>
		private void ConvertClipToItem(GameObject obj, ref List<WorkshopEditItem> list, bool setOffset = false)
		{
			var target = obj.GetComponent<SpawnerTarget>();
			var uObject = obj.GetComponent<SpawnerObject>();
			var npc = obj.GetComponent<SpawnerNpc>();
			var wall = obj.GetComponent<WallItemConstructor>();

			var tempList = new List<WorkshopEditItem>();

			// Wall and floor entries never start a drag, whatever SpawnItem was passed.
			if (_itemType == ItemTypeE.WallItem ||
			    _itemType == ItemTypeE.FloorItem)
			{
				_dragOnCreate = false;
			}

			// With WallComp set, only WallItemConstructor components count and other spawners on
			// the same object are ignored; otherwise one object can yield up to three items.
			if (WallComp != null)
			{
				if (wall != null)
				{
					tempList.Add(WallCompToItem(wall));
				}
			}
			else 
			{	
				if (target != null)
				{
					tempList.Add(TargetSpawnerToItem(target));
				}

				if (uObject != null)
				{
					tempList.Add(UObjectSpawnerToItem(uObject));
				}

				if (npc != null)
				{
					tempList.Add(NpcSpawnerToItem(npc));
				}
			}


			// Child items get the negated local position of their object as offset, e.g. a child
			// at (2, 1) gets (-2, -1).
			if (setOffset)
			{
				tempList.ForEach((e) =>
					{
						e.SetOffsetPos(-obj.transform.localPosition);
					});
			}

			list.AddRange(tempList);
		}

		private WorkshopEditItem TargetSpawnerToItem(SpawnerTarget src)
		{
			// Name is stored in NameType before the spawn cycle and restored after it, so Name is
			// unchanged even if ActivateSpawnCycle alters it.
			src.NameType = src.Name;

			var target = src.ActivateSpawnCycle(true).FirstOrDefault();

			src.Name = src.NameType;

			// Each converter returns null when the spawn produced nothing; otherwise the clip is
			// attached under its root (nodes, objects or NPCs) and its Z is set to 0.
			if (target == null || target.gameObject == null)
			{
				return null;
			}

			var item = new WorkshopEditItem(target.gameObject, this);
			WorkshopController.Instance.NodesRoot.SetParent(item.Clip, false);
			item.Clip.SetZ(0, true);
			return item;
		}

		private  WorkshopEditItem UObjectSpawnerToItem(SpawnerObject src)
		{
			var obj = src.ActivateSpawnCycle(string.Empty).FirstOrDefault();

			if (obj == null || obj.Clip == null)
			{
				return null;
			}

			var item = new WorkshopEditItem(obj.Clip, this);
			WorkshopController.Instance.ObjectRoot.SetParent(item.Clip, false);
			item.Clip.SetZ(0, true);
			return item;
		}

		private WorkshopEditItem NpcSpawnerToItem(SpawnerNpc src)
		{
			var npcSpawner = SpawnerController.CreateNpcSpawner(SpawnerConverterController.ConvertSpawnerNpc(src));

			if (npcSpawner == null)
			{
				return null;
			}
			var item = new WorkshopEditItem(npcSpawner.gameObject,this);
			npcSpawner.ShowWsLayer(true);
			WorkshopController.Instance.NpcRoot.SetParent(item.Clip, false);
			item.Clip.SetZ(0, true);
			return item;
		}

		public WorkshopEditItem WallCompToItem(WallItemConstructor wallItem)
		{
			UObjectBase obj = null;
			// Left and Right walls spawn from the Horizotnal spawner, all other directions from
			// Vertical.
			if (wallItem.WallData.Direction == WallItemData.DirectionE.Left || wallItem.WallData.Direction == WallItemData.DirectionE.Right)
			{
				obj = wallItem.Horizotnal.ActivateSpawnCycle(string.Empty).FirstOrDefault();
			}
			else
			{
				obj = wallItem.Vertical.ActivateSpawnCycle(string.Empty).FirstOrDefault();
			}
			if (obj == null || obj.Clip == null)
			{
				return null;
			}


			var item = new WorkshopEditItem(obj.Clip, this);

			// Construction data is filled from WallComp and anchored lower-left, the clip is
			// placed at the wall's stored X and Y while keeping its spawned Z, and the data is
			// applied before attaching to the object root.
			var constData = item.GetData().UobjRef.GetSpawnerData().ConstuctData;
			constData.Dimensions = WallComp.WallData.Dimmensions;
			constData.FlipX = WallComp.WallData.FlipX;
			constData.FlipY = WallComp.WallData.FlipY;
			constData.WallDirection = WallComp.WallData.Direction;
			constData.IsWall = true;

			constData.Anchor = tk2dBaseSprite.Anchor.LowerLeft;
			item.Clip.transform.position = new Vector3(WallComp.WallData.Position.x, WallComp.WallData.Position.y, item.Clip.transform.position.z);

			ConstructorController.ApplyData(item.Clip, constData);
			WorkshopController.Instance.ObjectRoot.SetParent(item.Clip, false);
			item.Clip.SetZ(0, true);

			return item;
		}



		public void SetLocked(bool state)
		{
			Locked = state;
		}

		/// <summary>
		/// Releases the button, destroys the clip and clears references; GetName or SetLabel
		/// afterwards would throw on the null label.
		/// </summary>
		public void Destruct()
		{
			_button.Destruct();
			_isInit = false;
			UnityEngine.Object.Destroy(Clip);
			Clip = null;
			ItemContainer = null;
			_label = null;
		}
	}
}
