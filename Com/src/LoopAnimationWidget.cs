/*
 * Moves animationTfm through the local positions in animationNodeList, one tween per node with its
 * own duration and ease, and repeats forever. The chain is built once in initialize, so later
 * edits to the list are not picked up. It plays in starting and is destroyed in terminate.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class LoopAnimationWidget : NGUIExtraSubWidget
{
    [System.Serializable]
    public class AnimationNode
    {
        public GoEaseType easeType;
        public Vector3 target;
        public float duration;
    }


    GoTweenChain goTweenChain;
    public Transform animationTfm;
    public List<AnimationNode> animationNodeList = new List<AnimationNode>();

    protected override void initialize()
    {
        base.initialize();

        // -1 iterations makes the chain repeat without end.
        goTweenChain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(-1));

        for (int i = 0; i < animationNodeList.Count; i++)
        {
            var node = animationNodeList[i];

            goTweenChain.append(Go.to(animationTfm, node.duration,
            new GoTweenConfig()
                .localPosition(node.target)
                .setEaseType(node.easeType)));
        }
    }

    protected override void starting()
    {
        base.starting();

        goTweenChain.play();
    }

    protected override void terminate()
    {
        goTweenChain.destroy();

        base.terminate();
    }
}
