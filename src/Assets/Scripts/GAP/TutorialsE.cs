// The game's analytics steps of the tutorial: the first (Move) and the last (Win); the steps
// between are sent by their numbers.
namespace Assets.Scripts.GAP
{
    public enum TutorialsE
    {
        Move = 0,
        Win = 3
    }
}
