/*
 * Scene start-up component: Awake resets Time.timeScale to 1, turns NPC logging off outside the
 * editor and starts AppLoader.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

public class EnterPoint : MonoBehaviour
{
	public static bool appIsInit;
	public LevelManager.Levels Level;
	public bool Vibration;
	
	private bool _needRescan = true;

	//screen sizes override
	public Vector2 ScreenOverride = new Vector2(1280, 720);
	public bool Override = true;

	public static bool LogNpc = true;

	private void Awake()
	{
		
		// Time.timeScale is global, so this makes the scene start at normal speed even if
		// something earlier changed it.
		Time.timeScale = 1;
	    
		if (!Application.isEditor)
		{
			LogNpc = false;
		}
		AppLoader.Init ();
		
	}
}
