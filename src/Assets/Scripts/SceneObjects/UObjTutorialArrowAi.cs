namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tutorial arrow (the tutorial triggers switch its children by name). Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjTutorialArrowAi : UObjAnimatedObject
    {
    }
}
