namespace Assets.Scripts.SceneObjects.MaterialSelector
{
    /// <summary>
    /// The sprite shaders that objects switch between; each name is the shader's name under
    /// "tk2d/" (MaterialSelectorController.GetShaderPath).
    /// </summary>
    public enum ShaderTypeE
    {
        BlendVertexColor,
        AdditiveVertexColor,
        DiscardedVertexColor,
        SolidVertexColor
    }
}
