/// <summary>
/// Holds one shared string constant, MASKED_NODE, with value "MaskedNode".
/// </summary>
public class TagsIndexData {
	public const string MASKED_NODE = "MaskedNode";
}
