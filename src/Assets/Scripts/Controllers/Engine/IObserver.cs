// The game's observer of key mappings: KeyboardInputMapperData tells its observers (the
// KeyboardInputMapper) which axis, action or menu event a key has fired.
namespace Assets.Scripts.Controllers.Engine
{
    public interface IObserver
    {
        void updateObserver();

        void UpdateAxis(GameEventE action);

        void UpdateActions(GameEventE action);

        void UpdateMenus(GameEventE action);
    }
}
