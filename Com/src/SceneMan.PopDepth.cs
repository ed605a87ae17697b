/// <summary>
/// Slot numbers for pop, named after the scene layer each holds (slots follow sceneStackArray:
/// 0 NGUI, 1 2D, 2 3D).
/// </summary>
public sealed partial class SceneMan
{
    public static class PopDepth
    {
        /// <summary>
        /// The 2D slot, where the story (comic) scenes are stacked.
        /// </summary>
        public const int STORY_2D = 1;
    }
}
