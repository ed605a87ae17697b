/// <summary>
/// Empty sub-widget skeleton whose lifecycle overrides only call the base class and whose click
/// handler has no body.
/// </summary>
public sealed class SubTemplatePanel : NGUIExtraSubWidget
{
	protected override void initialize()
	{
		base.initialize();
	}
	
	protected override void starting()
	{
		base.starting();
	}
	
	protected override void terminate()
	{
		base.terminate();
	}
	
	private void onBtnFooClicked(NGUIExtraControl sender)
	{
		
	}
}
