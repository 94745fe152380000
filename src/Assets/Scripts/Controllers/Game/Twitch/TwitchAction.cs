namespace Assets.Scripts.Controllers.Game.Twitch
{
    /// <summary>
    /// One action the chat can vote for in a round: a trigger of the level (type and value) under
    /// a name, the command ("1", "2", "3") that votes for it, and the votes it got.
    /// </summary>
    public class TwitchAction
    {
        private readonly string name;
        private readonly string triggerType;
        private readonly string triggerValue;
        private string altCommand = string.Empty;
        private int voteCount;

        public TwitchAction(int id, string name, string triggerType, string triggerValue)
        {
            this.name = name;
            this.triggerType = triggerType;
            this.triggerValue = triggerValue;
        }

        public string GetName()
        {
            return name;
        }

        public string GetTriggerType()
        {
            return triggerType;
        }

        public string GetTriggerValue()
        {
            return triggerValue;
        }

        public void SetAltCommand(string command)
        {
            altCommand = command;
        }

        public string GetAltCommand()
        {
            return altCommand;
        }

        public void AddVote()
        {
            voteCount++;
        }

        public int GetVoteCount()
        {
            return voteCount;
        }
    }
}
