/*
 * Groups the phrase choices for each dialog situation as nested enums. Each enum starts with No
 * and Random, followed by specific phrases.
 */
using System;
namespace Assets.Scripts.Controllers.Game
{
	[Serializable]
	public class DialogEnum
	{
		public enum Common
		{
			No,
			Random,
			Hi,
			HowAreYou,
			WhatsNew
		}

		public enum AdmirerBefore
		{
			No,
			Random,
			IMissYou,
			WaitForMe,
			Why,
			OhNo
		}

		public enum AdmirerReach
		{
			No,
			Random,
			IGotYou,
			YouAreFast,
			Why,
			OhNo
		}

		public enum AdmirerAfter
		{
			No,
			Random,
			Enough,
			IAmSickOfYou,
			IAmLeaving,
			IAmSoTired
		}

		/// <summary>
		/// The shared instance carries no fields; the enums are reached through the type name.
		/// </summary>
		private static DialogEnum _instance = new DialogEnum();

		public static DialogEnum Instance
		{
			get
			{
				return _instance;
			}
		}
	}
}
