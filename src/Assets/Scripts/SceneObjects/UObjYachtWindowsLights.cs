namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// The yacht's lit windows. Works as UObjAnimatedObject: a decorative prop, locked so it can
    /// never be used. CrackLigths, called when the yacht starts sinking, swaps Normal for Used the
    /// way UObjBedCoverAi.SetBlooded swaps them.
    /// </summary>
    public class UObjYachtWindowsLights : UObjAnimatedObject
    {
        public void CrackLigths()
        {
            Normal.SetActive(false);
            Used.SetActive(true);
        }
    }
}
