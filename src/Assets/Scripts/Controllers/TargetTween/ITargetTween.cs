namespace Assets.Scripts.Controllers.TargetTween
{
    /// <summary>
    /// A tween that moves a target along its path, registered with TargetTweenController, which
    /// starts the registered tweens by type and destructs them on reset.
    /// </summary>
    public interface ITargetTween
    {
        void StartTweenByType(TargetTweenController.TargetTweenTypeE tweenType);

        void Destruct();
    }
}
