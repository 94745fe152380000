// The game's subject of key mappings: keeps the observers that its mappings notify.
namespace Assets.Scripts.Controllers.Engine
{
    public interface IObservable
    {
        void registerObserver(IObserver o);

        void removeObserver(IObserver o);

        void notifyObserver();
    }
}
