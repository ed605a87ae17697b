/// <summary>
/// Tab indices for setup. This smithy has no refinement or disjoint tab: a quest that asks for
/// those opens the nearest tab (strengthen, synthesis).
/// </summary>
public sealed partial class SmithyPanel2
{
	public enum MenuType
	{
		STRENGTHEN = 1,
		SYNTHESIS = 3,
		REFINEMENT = STRENGTHEN,
		FENJIE = SYNTHESIS,
	}
}
