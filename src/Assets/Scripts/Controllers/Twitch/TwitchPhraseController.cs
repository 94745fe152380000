using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Controllers.Twitch
{
    /// <summary>
    /// The phrases that viewers send through the game's server: queued as they come and shown one
    /// at a time in the message panel of the Twitch users screen, every PhrasePeriod seconds (a plain default).
    /// </summary>
    public class TwitchPhraseController
    {
        private const float PhrasePeriod = 5f;

        private class Phrase
        {
            public string Name;
            public string Text;
            public string Color;
            public int Badge;
        }

        private readonly Queue<Phrase> _phrases = new Queue<Phrase>();

        /// <summary>Starts showing queued phrases; phrases of an earlier level are dropped.</summary>
        public void Init()
        {
            _phrases.Clear();
            FrameCreator.AddNormal(ShowNextPhrase, PhrasePeriod);
        }

        public void AddPhrase(string name, string phrase, string color, int badge)
        {
            _phrases.Enqueue(new Phrase { Name = name, Text = phrase, Color = color, Badge = badge });
        }

        private void ShowNextPhrase()
        {
            if (_phrases.Count == 0)
            {
                return;
            }
            Phrase next = _phrases.Dequeue();
            App.View.Gui.TwitchUsersScrn.ShowMessagePhrase(next.Name, next.Text, next.Color, next.Badge);
        }
    }
}
