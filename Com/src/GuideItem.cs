/// <summary>
/// Holds a guide element's text label, background, four border widgets and border textures; only
/// the text label is looked up by child name when unassigned, and the other references stay as
/// assigned on the component.
/// </summary>
public sealed class GuideItem : NGUIExtraSubWidget {
    public UILabel textLab;
    public UISprite backgroundSpr;
    public UIWidget leftBoard;
    public UIWidget rightBoard;
    public UIWidget topBoard;
    public UIWidget bottomBoard;
    public UnityEngine.GameObject boardsGo;
    public UISprite boardsSpr;
    public UITexture leftSpr;
    public UITexture rightSpr;
    public UITexture topSpr;
    public UITexture bottomSpr;
    protected override void initialize() {
        base.initialize();
        if (textLab == null) {
            textLab = this.getChildControl<UILabel>("lab_text");
        }
    }

    protected override void starting() {
        base.starting();
    }

    protected override void terminate() {
        base.terminate();
    }
}
