/*
 * Holds the display text for each spoken phrase in one shared instance, filled once when the class
 * is first used.
 */
using System.Collections.Generic;
namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Phrase text keyed by name. Each key matches the name it is looked up by, such as "OhNo".
    /// </summary>
    public class DialogDictionary
    {
        /// <summary>
        /// Public and writable, so callers read it directly by key; reading an absent key through
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> dialogDictionary = new Dictionary<string, string>();

        public DialogDictionary()
        {
            dialogDictionary.Add("Hi", "Hi");
            dialogDictionary.Add("HowAreYou", "How are you?");
            dialogDictionary.Add("WhatsNew", "What is new?");
            dialogDictionary.Add("IMissYou", "I miss you!");
            dialogDictionary.Add("WaitForMe", "Wait for me!");
            dialogDictionary.Add("Why", "Why...");
            dialogDictionary.Add("OhNo", "Oh no...");
            dialogDictionary.Add("IGotYou", "I got you!");
            dialogDictionary.Add("YouAreFast", "You Are Fast");
            dialogDictionary.Add("IAmSickOfYou", "I\'m sick of you!");
            dialogDictionary.Add("IAmLeaving", "I\'m leaving!");
            dialogDictionary.Add("IAmSoTired", "I\'m so tired!");
        }
        /// <summary>
        /// Built by the static initializer, so the table is filled before Instance is first read.
        /// </summary>
        private static DialogDictionary _instance = new DialogDictionary();
        public static DialogDictionary Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
