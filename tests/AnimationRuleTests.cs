/*
 * Three xUnit facts run in the shared "game" collection, and each calls InGame.Start first. Two
 * check that TickAction(33) gives -1 after an action is dealt: one to a cat whose model has an
 * Animation component with no clips added, and one to a UIAnimationController built with null. The
 * third draws 300 stances from a StateConfig made from idle state 5 and expects six different
 * stand ids.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The cat's animation rules (the action controllers, the stance draw), called in-process.</summary>
[Collection("game")]
public class AnimationRuleTests
{
    [Fact]
    public void AnActionWhoseClipTheModelLacksIsNotTicked()
    {
        InGame.Start();
        MaoMiObjectInfo cat = new MaoMiObjectInfo();
        cat.modelController.Model = new GameObject("model");
        cat.modelController.Model.AddComponent<Animation>();
        cat.avatarAnimationController.InitAnimation();
        cat.avatarAnimationController.DealCalsaDexAction(new MainActionItem(10004, 1), false);
        Assert.Equal(-1, cat.avatarAnimationController.TickAction(33));
        GameObject.Destroy(cat.modelController.Model);
    }

    [Fact]
    public void TheCreationScreensControllerWithoutItsModelTicksNothing()
    {
        InGame.Start();
        UIAnimationController ui = new UIAnimationController(null);
        ui.DealCalsaDexAction(1);
        Assert.Equal(-1, ui.TickAction(33));
    }

    [Fact]
    public void EveryStanceOfEqualWeightIsDrawn()
    {
        InGame.Start();
        StateConfig config = new StateConfig(IdleStateProtoManager.instance.Find(5));
        HashSet<int> drawn = new HashSet<int>();
        // If the six stances are equally likely, the chance that 300 draws miss one is at most 6 ×
        // (5/6)^300, about 1e-23, so a failure means a stance was never drawn rather than bad
        // luck.
        for (int i = 0; i < 300; ++i)
        {
            drawn.Add(config.RandomOneStandItem().stateData.standid);
        }
        Assert.Equal(6, drawn.Count);
    }
}
