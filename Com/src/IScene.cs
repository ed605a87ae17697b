/// <summary>
/// Scene contract: report its SceneType, enter with user data, leave for a new SceneType, and
/// update.
/// </summary>
public interface IScene
{
    SceneMan.SceneType getSceneType();
    void enter(object userData);
    void leave(SceneMan.SceneType newSceneType);
    void update();
}
