/*
 * Loads a level prefab from Resources, replaces any level loaded before it, and turns workshop
 * level files into static data from which editable items are built. LoadLevel resolves the Levels
 * value, with SetLevel turning Random into a concrete entry. It then retires the previous level
 * objects, picks a prefab in a switch, and normalises the new clip's transform, its Astar child
 * and its Aligner. LoadWorkshopXmlObjects must run before GeneretaWsItems: it fills
 * LastLoadedData, the node cache and both loaders' level, and GeneretaWsItems then spawns targets,
 * spawners and tracks from that data. All state is static, so only one level is held at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	/// <summary>
	/// Загрузка и настройка уровней.
	/// </summary>
	public class LevelManager : MonoBehaviour
	{
        /// <summary>
        /// Statuses are plain sequential values, not bit flags, and CompareToStatus tests a level
        /// number against one status at a time.
        /// </summary>
        public enum LevelStatusE
        {
            /// <summary>
            /// Если задано, уровень можно играть в игре и в ws
            /// </summary>
            CanBePlayer = 0,
            /// <summary>
            /// Если задано, можно показать титры в ws после прохуждения уровня
            /// </summary>
            ShowCredits = 1,
            /// <summary>
            /// Если задано, можно играть уровень при условии zoomFactor=0.8 в ws
            /// </summary>
            ZoomFactor2x = 2,
            /// <summary>
            /// Если задано, можно проигрывать в Twitch Попапе
            /// </summary>
            TwitchIntegration = 3,
            /// <summary>
            /// Если задано, уровень можно пройти за 3 минуты
            /// </summary>
            CanBeCompletedIn3Min = 4,
            /// <summary>
            /// Если задано, можно обрабатывать достижения
            /// </summary>
            CanProcessFinishLevelAchievements = 5,
            /// <summary>
            /// Если задано, уровень можно проходить в обучающих подсказках tutorial
            /// </summary>
            TutorialLevel = 6
        }

        /// <summary>
        /// Values mostly follow the level number times ten, with small offsets for variants and
        /// bonus stages, 500 and up for workshop backgrounds and 600 for a custom level. Random
        /// must keep the value 0 so that it stays first in Enum.GetNames, because SetLevel skips
        /// index 0 when picking. Names matter too: SetLevel leaves out any name containing "Dev",
        /// and workshop files store the background as a name that Enum.Parse reads back, so
        /// renaming an entry breaks those files.
        /// </summary>
        public enum Levels
        {
            /// <summary>
            /// Случайный уровень (кроме Dev)
            /// </summary>
            Random  = 0,
            Lvl01   = 10,
            DevLvl01Dirt = 11,
            Lvl01Bonus   = 12,
            Lvl02Roof    = 20,
            Lvl02Neon    = 21,
            Lvl02RoofBonus = 22,
            Lvl02NeonBonus = 23,
            Lvl03Rancho = 30,
            DevLvl03Rancho2 = 31,  
            Lvl03RanchoBonus = 32,
            Lvl04SawmillP = 41,
            Lvl04SawmillBonus = 42,
            Lvl05Vegas = 50,
            Lvl05VegasBonus = 51,           
            DevLvl06Yacht = 60,
            DevLvl06YachtBonus = 61,
            DevLvl07Miami = 70,
            DevLvl07MiamiBonus = 71,
            DevLv08Tutorial = 80,
            DevLv09Halloween = 90,
            DevLv09HalloweenBonus = 91,
            DevLv010Bus = 100,
            DevLv010BusBonus = 101,
            DevLv011Campus = 110,
            DevLv011CampusBonus = 111,
            DevLv012Metro = 120,
            DevLv012MetroBonus = 121,
            DevLv013CyberPunk = 130,
            DevLv014Hippy = 140,
            
            LvlVanKiller = 150,
            DevLv021Bonus = 150,
            
            MiamiWorkshop =  500,
            OpenAirWorkshop =  501,
            WinterWorkshop =  502,
            DesertWorkshop =  503,
            IslandWorkshop =  504,
            StonesWorkshop =  505,
            BasicWorkshop =  506,
            YachtWorkshop =  507,
            HippyWorkshop =  508,
            DarkCastleWorkshop = 509,
            CustomLevel =  600,
        }

		/// <summary>
		/// Level height in pixels
		/// </summary>
		public static int LevelHeigh;

		/// <summary>
		/// Selected level
		/// </summary>
		public static Levels Level;
	    /// <summary>
	    /// Holds the workshop data from the last load that produced something; GeneretaWsItems
	    /// builds objects from it and does nothing while it is null.
	    /// </summary>
	    public static WorkshopLevelData LastLoadedData;
        /// <summary>
        /// Level message displays on start (i.e. Objective: Kill them all)
        /// </summary>
        public static string LevelMessage = "Objective: kill them all!";

		/// <summary>
		/// Holds the clip created by the last LoadLevel call; the next call destroys it before
		/// loading another.
		/// </summary>
		private static GameObject _levelClip;

	    public static void InitLevelList()
	    {
	    }

		/// <summary>
		/// Loads whatever level is stored in Level. The field's default is 0, which is Random, so
		/// an unset Level yields a random non-Dev entry.
		/// </summary>
		public static void Init()
		{
		    Debug.Log(Level);
			LoadLevel(Level);
		}

		/// <summary>
		/// Returns the level unchanged unless it is Random. The static Level field is not written
		/// here.
		/// </summary>
		public static Levels SetLevel(Levels level)
		{
			if (level == Levels.Random)
			{
			    // Enum.GetNames lists names in value order, so Random (value 0) sits at index 0 of
			    // the filtered list.
			    var levelsRawList = Enum.GetNames(typeof (Levels)).ToList();
                var listWithoutDev = levelsRawList.Where(s => s.Contains("Dev") == false).ToList();
			    var rand = new System.Random();
			    // 1 + rand.Next(Count - 1) gives an index from 1 to Count - 1, so Random itself
			    // cannot come back; with 20 names the index runs from 1 to 19. Workshop entries
			    // and CustomLevel are in this pool as well.
			    level =
			        (Levels) Enum.Parse(typeof (Levels), listWithoutDev[1 + rand.Next(listWithoutDev.Count - 1)], true);
			}
            return level;
		}

		/// <summary>
		/// Загрузка уровня из ресурсов
		/// </summary>
		/// <param name="level"></param>
		public static void LoadLevel(Levels level)
		{
            Level = SetLevel(level);
		    var lvlObj = GameObject.Find("AssetRoot");
            var baseLvl = GOManager.GetChildByName(lvlObj, "Level") ?? GameObject.Find("Level");
			if (baseLvl != null)
			{
                // Deactivating and renaming the base object frees the name "Level" for the new
                // clip. Later path lookups such as AssetRoot/Level/Spawners/Player then find the
                // loaded level rather than the base one.
                baseLvl.SetActive(false);
                baseLvl.name = "Level (Base)";
			}
            var astar =  GOManager.GetChildByName(baseLvl, "Astar");
            GOManager.Destroy(astar);
		    // Unity's Destroy removes an object only at the end of the frame, while
		    // DestroyImmediate removes it at once. In workshop and workshop play mode the old clip
		    // is therefore already gone when the new clip is loaded in the same call.
		    if (_levelClip != null)
		    {
                if (GameController.Instance.IsWorkshop || GameController.Instance.IsWorkshopPlayMode)
                {
                    DestroyImmediate(_levelClip);
                }
                else
                {                    
                    Destroy(_levelClip);
                }
		    }

            GameObject level2;
            var levelDir = "Levels/";
            // The message is reset on every load so that a timed level's text does not carry over
            // to the next level; only the timed cases below override it.
            LevelMessage = "Objective: kill them all!";
            
			// Each case loads a prefab from the Levels resource folder. Any value without a case,
			// such as CustomLevel or Lvl02RoofBonus, falls to the default and loads Level1.
			switch (Level)
			{
				case Levels.Lvl01:
				    level2 = GOManager.LoadFromResources(levelDir + "Level1", lvlObj);                  
					break;
			    case Levels.DevLvl01Dirt:
			        level2 = GOManager.LoadFromResources(levelDir + "Level1_Dirt", lvlObj);                 
			        break;
				case Levels.Lvl02Roof:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelRoof", lvlObj);                   
					break;
			    case Levels.Lvl02Neon:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelRoof_Neon", lvlObj);                   
			        break;
				case Levels.Lvl03Rancho:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelRancho", lvlObj);                 
					break;
                case Levels.DevLvl03Rancho2:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelRancho_new", lvlObj); 					
					break;
				case Levels.Lvl04SawmillP:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelSawmillP", lvlObj);                   
					break;
				case Levels.Lvl05Vegas:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelVegas", lvlObj);                  
					break;
				case Levels.DevLvl06Yacht:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelYacht", lvlObj);  
					break;
				case Levels.DevLvl07Miami:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelMiami", lvlObj); 					
					break;
				case Levels.DevLv08Tutorial:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelTutorial", lvlObj);	                  
					break;
				case Levels.DevLv09Halloween:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelHalloween", lvlObj); 					
					break;
                case Levels.DevLv010Bus:
                    level2 = GOManager.LoadFromResources(levelDir + "LevelBus", lvlObj);
                    break;
                case Levels.DevLv011Campus:
                    level2 = GOManager.LoadFromResources(levelDir + "LevelCampus", lvlObj);                                   
                    break;
                case Levels.DevLv012Metro:
                    level2 = GOManager.LoadFromResources(levelDir + "LevelMetro", lvlObj);  
                    break;
                case Levels.DevLv013CyberPunk:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelCyberPunk", lvlObj); 					
					break;
			     case Levels.DevLv014Hippy:
                    level2 = GOManager.LoadFromResources(levelDir + "LevelHippy", lvlObj);  
                    break;
                case Levels.DevLv012MetroBonus:
			        level2 = GOManager.LoadFromResources(levelDir + "LevelCyberPunk", lvlObj);
			        break;
			        
			        
				case Levels.Lvl02NeonBonus:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelRoof_NeonBonus", lvlObj);			                   
					break;
				case Levels.Lvl04SawmillBonus:
					level2 = GOManager.LoadFromResources(levelDir + "LevelHippy", lvlObj);
					break;
				case Levels.Lvl05VegasBonus:
				    level2 = GOManager.LoadFromResources(levelDir + "LevelVegasBonus", lvlObj);					
					break;
			        
				case Levels.DevLvl06YachtBonus:
					level2 = GOManager.LoadFromResources(levelDir + "LevelYachtBonus", lvlObj);
                    LevelMessage = "kill them all in 3 minutes";
					// LevelTimerController.SetLevelTimer works through its static instance, so
					// that controller's Start must already have run. Here the countdown is 180
					// seconds, and reaching zero calls LooseGame.
					LevelTimerController.SetLevelTimer(3, 0, GameController.Instance.LooseGame);
					break;
                    
				case Levels.Lvl01Bonus:
					level2 = GOManager.LoadFromResources(levelDir + "Level1_DirtBonus", lvlObj);
                    LevelMessage = "survive for 5 minutes";
					// Here the countdown is 300 seconds, and reaching zero calls WinTimerGame, so
					// outlasting the timer wins the level.
					LevelTimerController.SetLevelTimer(5, 0, GameController.Instance.WinTimerGame);				
					break;
                
				case Levels.DevLv09HalloweenBonus:
					level2 = GOManager.LoadFromResources(levelDir + "LevelHalloweenBonus", lvlObj);
					break;
				case Levels.MiamiWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelMiamiWorkshop", lvlObj);
					break;
				case Levels.OpenAirWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelOpenAirWorkshop", lvlObj);
					break;
				case Levels.WinterWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelWinterWorkshop", lvlObj);
					break;
				case Levels.DesertWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelDesertWorkshop", lvlObj);
					break;                
				case Levels.IslandWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelIslandWorkshop", lvlObj);
					break;
				case Levels.StonesWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelStonesWorkshop", lvlObj);
					break;
				case Levels.BasicWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelBasicWorkshop", lvlObj);
					break;
				case Levels.YachtWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelYachtWorkshop", lvlObj);
					break;
				case Levels.HippyWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelHippyWorkshop", lvlObj);
					break;   
				case Levels.DarkCastleWorkshop:
					level2 = GOManager.LoadFromResources(levelDir + "LevelDarkCastleWorkshop", lvlObj);
					break;
				default:
                    level2 = GOManager.LoadFromResources(levelDir + "Level1", lvlObj);                  
					break;
			}
		    // The clip takes the name "Level" so that scene paths built on AssetRoot/Level resolve
		    // to it.
		    level2.name = "Level";
			level2.gameObject.transform.localScale = new Vector3(1,1,1);
			GOManager.SetZ(level2, 0);
			// The height is read from the tk2dSprite on the clip's root object.
			LevelHeigh = GetLevelHight( level2);

            // The Astar child and its RoomNodesParent are reset to zero position and unit scale,
            // whatever their placement in the prefab.
            GameObject astarlvl = GOManager.GetChildByName(level2, "Astar");
            GameObject nodeParent = GOManager.GetChildByName(astarlvl, "RoomNodesParent");
		    GOManager.SetPosition(astarlvl, Vector3.zero);
            GOManager.SetScale(astarlvl, Vector3.one);
            GOManager.SetPosition(nodeParent, Vector3.zero);
            GOManager.SetScale(nodeParent, Vector3.one);	
			
			// A clip without an Aligner is only logged as an error, and loading carries on.
			Aligner align = level2.GetComponent<Aligner>();
			if(align != null )
			{
			  align .UpdatePosition(1,1); 
			}else
			{
				 Debug.LogError("No aligner on the level");
			}
			
			_levelClip = level2;
            // The player spawner's behaviour is replaced only once the touch GUI has been
            // initialised.
            if (TouchGuiController.IsInited)
            {
                SetMoveBehOnplayerSpawner();  
            }
		}



        /// <summary>
        /// Sets the loaded KillerTargetMoveBeh asset as both the default and the starting behaviour
        /// of the player spawner. That spawner is found by path, so the new clip must already be
        /// named Level.
        /// </summary>
        private static void SetMoveBehOnplayerSpawner()
        {
            var behaviour = (ExternalBehavior)Resources.Load("BehaviorScripts/KillerTargetMoveBeh");
            var spawnerNpc = GameObject.Find("AssetRoot/Level/Spawners/Player").GetComponent<SpawnerNpc>();
            spawnerNpc.DefaultBehaviour = behaviour;
            spawnerNpc.StartBehaviour = behaviour;
        }
		public static void LoadWorkshopXmlObjects(string path)
		{
            LoadWorkshopXmlObjectsP(path, null);
		}
        public static void LoadWorkshopXmlObjects(TextAsset textAsset)
        {
            LoadWorkshopXmlObjectsP(null, textAsset);
        }
	/// <summary>
	/// Reads a workshop level from a path, from a TextAsset, or from both; when both are given, the
	/// TextAsset is read second and its result wins. When neither is given, LastLoadedData keeps
	/// its value from an earlier load, so the null check below stops only when a loader returned
	/// null or nothing was ever loaded.
	/// </summary>
	public static void LoadWorkshopXmlObjectsP(string path, TextAsset textAsset)
		{            
            Debug.Log("LoadWorkshopXmlObjects step1 path=" + path);            
            Debug.Log("Dir exists = " + Directory.Exists(string.Empty));
            if (path != null && path.Length>0)            
            {
                 LastLoadedData = WorkshopFileController.LoadXmlLevel(path);
            }
            if (textAsset != null && textAsset.text.Length > 0)
            {
                LastLoadedData = WorkshopFileController.LoadXmlLevelFromTextAsset(textAsset);
            }
            Debug.Log(LastLoadedData);
            if (LastLoadedData == null)
            {
                return;
            }
            // The node cache is cleared and rebuilt so that no entries remain from a previously
            // loaded file; each node's NameTid maps to its LastVal.
            WorkshopController.Instance.NodeCacheDict.Clear();
            foreach (var nodeData in LastLoadedData.NodesIdDict)
            {
                WorkshopController.Instance.NodeCacheDict.Add(nodeData.NameTid, nodeData.LastVal);
            }
            
            Debug.Log("LoadWorkshopXmlObjects step2"); 
			// BackGroundName must be the exact name, or the number, of a Levels entry, because
			// this Enum.Parse call is case-sensitive and throws on an unknown name. The parsed
			// level goes to both the main-menu entry point and the workshop loader.
			AppLoaderMainMenu.enterPoint.Level = (LevelManager.Levels)Enum.Parse(typeof(LevelManager.Levels), LastLoadedData.BackGroundName);
            Debug.Log((LevelManager.Levels)Enum.Parse(typeof(LevelManager.Levels), LastLoadedData.BackGroundName));
            ApploaderWorkshop.Level = (LevelManager.Levels)Enum.Parse(typeof(LevelManager.Levels), LastLoadedData.BackGroundName);
        }
        /// <summary>
        /// Генерирование объектов конструктора из загруженных данных.
        /// </summary>
		public static void GeneretaWsItems()
        {
            Debug.Log("GeneretaWsItems" + LastLoadedData);
            if (LastLoadedData == null)
            {
                return;
            }
            // The list collects the targets and NPC spawners that can become editable items.
            // UObject spawners are created without being added here, but in workshop modes the
            // objects returned by WorkshopGenerateUobjects are added later.
            List<GameObject> list = new List<GameObject>();
            foreach (TargetSpawnerData tsData in LastLoadedData.TargetsList)
            {                              
                list.Add(TargetController.CreateTarget(tsData).gameObject);
            }
            foreach (UObjectSpawnerData uobjSData in LastLoadedData.UobjSpawnerList)
            {                          
                Assets.Scripts.Controllers.Npc.SpawnerController.CreateUObjectSpawner(uobjSData);
            }
            foreach (NpcSpawnerData nsData in LastLoadedData.NpcSpawnerList)
            {                
                var nss = Assets.Scripts.Controllers.Npc.SpawnerController.CreateNpcSpawner(nsData);
                list.Add(nss.gameObject);
                // A spawner's workshop layer is shown only when IsWorkshop is true, not in
                // workshop play mode.
                nss.ShowWsLayer(GameController.Instance.IsWorkshop);
            }
            TrackController.SetTrackList(LastLoadedData.TrackList);

            // Only in workshop and workshop play mode is each collected object wrapped in a
            // WorkshopEditItem and registered; in normal play the objects are created but not
            // registered.
            if (GameController.Instance.IsWorkshop || GameController.Instance.IsWorkshopPlayMode)
            {
                WindowsController.Instance.TrackCreatorWindow.LoadTracks();//загружает треки во вкладку треков после парсинга xml
                list.AddRange(SpawnerController.Instance.WorkshopGenerateUobjects());
                foreach (var gObj in list)
                {
                    var weitem = new WorkshopEditItem(gObj);
                    WorkshopController.AddNewEditItem(weitem);
                }
            }
        }
		
		/// <summary>
		/// Получить высоту уровня (в пикселях) по заднику уровня.
		/// </summary>
		/// <param name="lvl">Уровень</param>
		/// <returns>Высота уровня</returns>
		public static int GetLevelHight(GameObject lvl)
		{
			// A null level logs an error and yields 0 instead of throwing.
			if (lvl == null)
			{
				Debug.LogError("Level is null");
				return 0;
			}

			var spriteBg = lvl.GetComponent<tk2dSprite>();
			// extents.y is half the bounds height, so doubling it gives the full height, which is
			// then truncated: extents.y of 383.7 gives 767.4, returned as 767.
			var heigh = (int)(2 * spriteBg.GetBounds().extents.y);

			return heigh;
		}

		/// <summary>
		/// Возвращает, подходит ли уровень с заданным номером под заданный статус
		/// </summary>
		/// <param name="levelNum">Номер уровня</param>
		/// <param name="stat">Статус</param>
		/// <returns></returns>
        public static bool CompareToStatus(int levelNum, LevelStatusE stat)
        {
            // Checks run in order, and the first branch matching the status returns; CanBePlayer
            // accepts every level number.
            if (stat == LevelStatusE.CanBePlayer)
            {
                return true;
            }
            if (stat == LevelStatusE.TutorialLevel)
            {
                return levelNum == 0;
            }
            if (stat == LevelStatusE.ShowCredits)
            {
                return levelNum == 13;
            }
            if (stat == LevelStatusE.ShowCredits)
            {
                return levelNum == 13;
            }
            if (stat == LevelStatusE.ZoomFactor2x)
            {
                return levelNum == 7;
            }
            if (stat == LevelStatusE.TwitchIntegration)
            {
                // Twitch and three-minute completion accept every number except 0, 7 and 13.
                // Achievements also require a number below 600, so 600 passes the Twitch check but
                // fails the achievement check.
                return (levelNum != 0) && (levelNum != 7) &&
                   (levelNum != 13);
            }
            if (stat == LevelStatusE.CanBeCompletedIn3Min)
            {
                return (levelNum != 0) && (levelNum != 7) &&
                       (levelNum != 13);
            }
            if (stat == LevelStatusE.CanProcessFinishLevelAchievements)
            {
                return (levelNum != 0) && (levelNum != 7) &&
                       (levelNum != 13) && (levelNum < 600);
            }
            return false;
		}
	}
}
