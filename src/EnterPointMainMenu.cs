/*
 * Main menu start-up component. Awake resets time to normal speed, turns NPC logging off outside
 * the editor and copies the language chosen in the inspector into the static Localisator. It then
 * logs the system language and level, and starts AppLoaderMainMenu. SetLanguage changes the
 * language later from a short code; codes it does not list leave the current language unchanged.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

public class EnterPointMainMenu:MonoBehaviour
{
	public static bool appIsInit = false;
	public LevelManager.Levels Level;
	public Localisator.LocalisationE Loclisation;
	public bool TouchControll;
	public bool Vibration;

	private bool _needRescan = true;
    
	//screen sizes override
	public Vector2 ScreenOverride = new Vector2(1280, 720);
	public bool Override = true;

	public static bool LogNpc = false;

    public string GetLocalisationString()
    {
        // Always returns an empty string.
        return string.Empty;
    }

	private void Awake()
	{
		
		Time.timeScale = 1;
	    
		if (!Application.isEditor)
		{
			LogNpc = false;
		}

		//заготовка для быстрой смены языка
		Localisator.Localisation = Loclisation;
		Debug.Log ("Application.systemLanguage=" + Application.systemLanguage);
		Debug.Log ("Application.Level=" + Level);

		// The language is stored in Localisator before the loader starts.
		AppLoaderMainMenu.Init ();
		
	}

	public void SetLanguage(string language)
	{
		Debug.Log ("SetLanguage" + language);

		// Matching is exact and case-sensitive, so "EN" is ignored, and a null code throws on the
		// Equals call.
		if (language.Equals ("en"))
		{
			Loclisation = Localisator.LocalisationE.English;
			Localisator.Localisation = Loclisation;
		}
		else if (language.Equals ("ru"))
		{
			Loclisation = Localisator.LocalisationE.Russian;
			Localisator.Localisation = Loclisation;
		}
		else if (language.Equals ("de"))
		{
			Loclisation = Localisator.LocalisationE.Deuche;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("ro"))
		{
			Loclisation = Localisator.LocalisationE.Romanian;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("es"))
		{
			Loclisation = Localisator.LocalisationE.Spanish;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("fr"))
		{
			Loclisation = Localisator.LocalisationE.French;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("ua"))
		{
			Loclisation = Localisator.LocalisationE.Ukrainian;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("jp"))
		{
			Loclisation = Localisator.LocalisationE.Japanese;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("ptbr"))
		{
			Loclisation = Localisator.LocalisationE.PortugueseBrazilian;
			Localisator.Localisation = Loclisation;

		}
		else if (language.Equals ("smch"))
		{
			Loclisation = Localisator.LocalisationE.SimplifiedChinese;
			Localisator.Localisation = Loclisation;

		}

	}



}
