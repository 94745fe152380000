/*
 * Turns keyboard state into per-frame axis values and action flags, and keeps the key bindings
 * saved on disk. Awake loads or creates a KeyboardInputMapperData, registers this mapper as its
 * observer and polls the in-game mapping list. Each Update clears last frame's input, then checks
 * every in-game and menu mapping against the keys held or pressed. A mapping that fires calls back
 * into the data object, which notifies observers. That reaches UpdateAxis, UpdateActions or
 * UpdateMenus here, so GetAxis and GetAction only report what this frame's polling set. Rebinding
 * or resetting sets needSave, and the binary save then runs at the end of the next Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;


using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;


using UnityEngine;




using Assets.Scripts.Controllers.Engine;
using System.Collections.Generic;


namespace Assets.Scripts.Controllers.Engine
{
    public class KeyboardInputMapper : MonoBehaviour, IObserver
    {
        /// <summary>
        /// Keys into axisInput. GetAxis callers must pass these exact strings to read the walk
        /// axes.
        /// </summary>
        private string horizontalAxisName = "Horizontal";
        private string verticalAxisName = "Vertical";

        private Dictionary<String, float> axisInput = new Dictionary<string, float>();

        /// <summary>
        /// The mapping list polled for gameplay keys. Awake points it at the data's live in-game
        /// list, so rebinds made through the data show up here without copying.
        /// </summary>
        private List<KeyActionMapping> currentContext;

        /// <summary>
        /// Actions raised this frame. The list is cleared at the start of every Update, so an entry
        /// lives for one frame only.
        /// </summary>
        private List<GameEventE> actionList = new List<GameEventE>();

        /// <summary>
        /// Time.frameCount of the last accepted menu action. ControllMenu uses it to limit how
        /// often the same menu action repeats.
        /// </summary>
        private float lastMenuUpdateFrame;

        private GameEventE lastMenuAction;

        private KeyboardInputMapperData keyboardInputMapperData;

        /// <summary>
        /// The leading slash is needed because the name is appended straight onto
        /// Application.persistentDataPath.
        /// </summary>
        private string fileName = "/keyboardMapping.data";

        /// <summary>
        /// Save writes here first and moves this file over fileName only after serialization
        /// succeeded, so a failed write leaves the old file in place.
        /// </summary>
        private string fileNameTmp = "/keyboardMapping.data.tmp";

        /// <summary>
        /// Set by rebinding, reset or creating defaults. Update checks it after polling and saves
        /// once, however many changes were made that frame.
        /// </summary>
        private bool needSave;


        // Use this for initialization

        void Awake()
        {
            // Load must run before the next two lines because it assigns keyboardInputMapperData,
            // either from disk or fresh defaults.
            this.Load();
            // Registering lets the mappings' callbacks reach UpdateAxis, UpdateActions and
            // UpdateMenus on this mapper.
            this.keyboardInputMapperData.registerObserver(this);
            this.currentContext = keyboardInputMapperData.GetIngameKeyActionMappingList();
        }
        void Update()
        {
            // Clearing first means a released key yields 0 and no action this frame instead of
            // keeping last frame's value.
            ResetAxis();

            ResetAction();

            if (currentContext == null)
            {
                return;
            }

            // A held key fires Act when the mapping's KeyHold is true, and the press frame fires
            // Act when KeyPress is true. Either the main or the alt key counts.
            foreach (KeyActionMapping map in currentContext)
            {
                if (Input.GetKey(map.GetMainKey()) || Input.GetKey(map.GetAltKey()))
                {
                    if (map.KeyHold())
                    {
                        map.Act();
                    }
                }

                if (Input.GetKeyDown(map.GetMainKey()) || Input.GetKeyDown(map.GetAltKey()))
                {
				
                    if (map.KeyPress())
                    {
                        map.Act();
                    }
                }
            }

            // Menu mappings are polled every frame regardless of currentContext. With the default
            // bindings they share W/A/S/D and the arrows with walking, and F and Q with UseItem
            // and Dance, so one key can raise a walk axis and a menu action together.
            foreach (KeyActionMapping map in keyboardInputMapperData.GetMenuKeyActionMappingList())
            {
                if (Input.GetKey(map.GetMainKey()) || Input.GetKey(map.GetAltKey()))
                {
                    if (map.KeyHold())
                    {
                        map.Act();
                    }
                }

                if (Input.GetKeyDown(map.GetMainKey()) || Input.GetKeyDown(map.GetAltKey()))
                {
					
                    if (map.KeyPress())
                    {
                        map.Act();
                    }
                }
            }

            // The save runs after polling, so bindings changed this frame are written before the
            // next frame.
            if (needSave)
            {
                this.Save();
            }
        }

        public void updateObserver()
        {
            
        }

        public void UpdateAxis(GameEventE action)
        {
            SetAxis(action);
        }

        public void UpdateActions(GameEventE action)
        {
            AddAction(action);
        }

        public void UpdateMenus(GameEventE action)
        {
            ControllMenu(action);
        }       

        /// <summary>
        /// Returns 0 for any name not in axisInput, so an unknown axis reads as no input.
        /// </summary>
        public float GetAxis(string name)
        {
            if (axisInput.ContainsKey(name))
            {
                return axisInput[name];
            }
            return 0f;
        }

        public bool GetAction(GameEventE action)
        {
            return actionList.Contains(action);
        }

        /// <summary>
        /// Rebinds one slot of an in-game action, and only if the key is free. It returns true with
        /// no change when the slot already holds targetKey. It returns false when targetKey is
        /// bound to any slot of any in-game action, including the other slot of the same action.
        /// For example, with WalkUp on W/UpArrow, asking for W in WalkUp's Alt slot returns false.
        /// The menu list is not touched, so menu actions keep their own keys.
        /// </summary>
        public bool CheckKeyAvailableAndUpdate(GameEventE gameEvent, KeyboardInputMapperData.KeyboardInputKeyE inputKey, KeyCode targetKey)
        {
            if (gameEvent == GameEventE.None || inputKey == KeyboardInputMapperData.KeyboardInputKeyE.None)
            {
                return false;
            }

            if (KeyIsMappedToThisAction(targetKey, gameEvent, inputKey))
            {
                return true;
            }

            if (KeyAlreadyMapped(targetKey))
            {
                return false;
            }

            foreach (KeyActionMapping map in keyboardInputMapperData.GetIngameKeyActionMappingList())
            {
                if (map.CompareToAction(gameEvent))
                {
                    if (inputKey == KeyboardInputMapperData.KeyboardInputKeyE.Main)
                    {
                        map.SetMainKey(targetKey);
                    }
                    else
                    {
                        map.SetAltKey(targetKey);
                    }
                }
            }

            // The new binding is written to disk by the next Update.
            needSave = true;

            return true;
        }

        /// <summary>
        /// Returns the key of the first in-game mapping for the action, or KeyCode.None when the
        /// action has no in-game mapping, such as the menu events.
        /// </summary>
        public KeyCode GetKeyByAction(GameEventE action, KeyboardInputMapperData.KeyboardInputKeyE key)
        {
            foreach (KeyActionMapping map in keyboardInputMapperData.GetIngameKeyActionMappingList())
            {
                if (map.CompareToAction(action))
                {
                    if (key == KeyboardInputMapperData.KeyboardInputKeyE.Main)
                    {
                        return map.GetMainKey();
                    }
                    else
                    {
                        return map.GetAltKey();
                    }
                }
            }
            return KeyCode.None;
        }

        /// <summary>
        /// Opposite directions write the same axis entry, so the later mapping wins. In the default
        /// order WalkDown comes after WalkUp, so holding both gives -1.
        /// </summary>
        public void SetAxis(GameEventE action)
        {
            switch (action)
            {
                case GameEventE.WalkUp :
                    axisInput[verticalAxisName] = 1f;
                    break;
                case GameEventE.WalkDown:
                    axisInput[verticalAxisName] = -1f;
                    break;
                case GameEventE.WalkLeft:
                    axisInput[horizontalAxisName] = -1f;
                    break;
                case GameEventE.WalkRight:
                    axisInput[horizontalAxisName] = 1f;
                    break;
            }
        }

        public void AddAction(GameEventE action)
        {
            actionList.Add(action);
        }

        /// <summary>
        /// Throttles repeats of the same menu action to one per more than 15 frames. For example,
        /// with the last MenuDown accepted at frame 100, another MenuDown at frame 115 is dropped
        /// (100 + 15 &lt; 115 is false) and one at frame 116 is accepted. A different action is
        /// always accepted at once and restarts the count.
        /// </summary>
        public void ControllMenu(GameEventE action)
        {
            if (lastMenuAction == action)
            {
                if (lastMenuUpdateFrame + 15 < Time.frameCount)
                {
                    lastMenuAction = action;

                    lastMenuUpdateFrame = Time.frameCount;

                    AddAction(action);
                }


            }
            else
            {
                lastMenuAction = action;

                lastMenuUpdateFrame = Time.frameCount;

                AddAction(action);
            }
        }

        /// <summary>
        /// Replaces both mapping lists in the shared data object and marks them for saving.
        /// </summary>
        public void ResetToDefaultMapping()
        {


            keyboardInputMapperData.ResetToDefault();
            needSave = true;
        }

        /// <summary>
        /// Only the in-game list is searched, so a key used only by menu mappings counts as free.
        /// </summary>
        private bool KeyAlreadyMapped(KeyCode targetKey)
        {
            int count = 0;
            foreach (KeyActionMapping map in keyboardInputMapperData.GetIngameKeyActionMappingList())
            {
                if (map.GetMainKey() == targetKey || map.GetAltKey() == targetKey)
                {
                    count++;
                }
            }

            return count > 0;
        }

        /// <summary>
        /// True when targetKey already sits in the requested slot (Main or Alt) of gameEvent's
        /// mapping.
        /// </summary>
        private bool KeyIsMappedToThisAction(KeyCode targetKey, GameEventE gameEvent, KeyboardInputMapperData.KeyboardInputKeyE inputKey)
        {
            int count = 0;
            foreach (KeyActionMapping map in keyboardInputMapperData.GetIngameKeyActionMappingList())
            {
                if (map.GetGameEvent() == gameEvent && map.GetMainKey() == targetKey && inputKey == KeyboardInputMapperData.KeyboardInputKeyE.Main ||
                    map.GetGameEvent() == gameEvent && map.GetAltKey() == targetKey && inputKey == KeyboardInputMapperData.KeyboardInputKeyE.Alt)
                {
                    count++;
                }
            }

            return count > 0;
        }

        private void ResetAction()
        {
            actionList.Clear();
        }

        private void ResetAxis()
        {
            axisInput[horizontalAxisName] = 0f;
            axisInput[verticalAxisName] = 0f;
        }

        /// <summary>
        /// Any failure, whether a missing file, an unreadable stream or a failed cast, falls back
        /// to fresh defaults flagged for saving.
        /// </summary>
        private void Load()
        {
            Debug.Log("load");
        	try
            {
                if (File.Exists(Application.persistentDataPath + fileName))
                {
                    	BinaryFormatter bf = new BinaryFormatter();
                    	using (FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open))
                    	{
                    		keyboardInputMapperData = (KeyboardInputMapperData)bf.Deserialize(file);
                    		file.Close();
                    	}
                }
                else
                {
                    Debug.Log("file not exists");
                    CreateAndSaveKeyboardInputDataMaper();
                }
            }
            catch (Exception e)
            {
                Debug.Log("load exception " + e);
                CreateAndSaveKeyboardInputDataMaper();
            }

        }

        private void CreateAndSaveKeyboardInputDataMaper()
        {
            Debug.Log("create and save");
            keyboardInputMapperData = new KeyboardInputMapperData();
            keyboardInputMapperData.CreateNew();
            Debug.Log("create and save 1 = " + keyboardInputMapperData);
            needSave = true;
        }

        /// <summary>
        /// Renames the current file to the temp name plus a random suffix from 0 to 99.
        /// </summary>
        private void CreateCopy()
        {
            File.Move(Application.persistentDataPath + fileName, Application.persistentDataPath + fileNameTmp + "." + UnityEngine.Random.Range(0,100));
        }

        /// <summary>
        /// Serializes the data to the temp file, then swaps it into place.
        /// </summary>
        private void Save()
        {
            Debug.Log("save keyboardInputMapperData" + keyboardInputMapperData);

            if (keyboardInputMapperData == null)
            {
                return;
            }

            // needSave is cleared before the write, so a failed write is not retried until another
            // change sets it again.
            needSave = false;
            // The observer list is a serialized field of the data object, so the mapper takes
            // itself out of it during serialization and registers again afterwards.
            keyboardInputMapperData.removeObserver(this);
            bool saveSucceess = false;

        	try
            {
                
                BinaryFormatter bf = new BinaryFormatter();
                string capturePath = Application.persistentDataPath + fileNameTmp;
                FileStream file = File.Create(capturePath);

                bf.Serialize(file, keyboardInputMapperData);
                file.Close();
                saveSucceess = true;
                Debug.Log("write succeess");
            }
            catch (Exception e)
            {
                Debug.Log("write error " + e);

            }
            finally
            {
                Debug.Log("save" + saveSucceess);
                if (saveSucceess)
                {
                    // File.Move throws if the destination exists, so the old file is deleted
                    // first.
                    File.Delete(Application.persistentDataPath + fileName);
                    File.Move(Application.persistentDataPath + fileNameTmp, Application.persistentDataPath + fileName);
                }  
            }
            keyboardInputMapperData.registerObserver(this);
        }

        

        /// <summary>
        /// List.Remove drops only the first matching entry, so GetAction turns false for the rest
        /// of the frame only if the action was added once.
        /// </summary>
        public void RemoveAction(GameEventE menuBack)
        {
            actionList.Remove(menuBack);
        }
    }

    

}
