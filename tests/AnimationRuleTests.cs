using UnityEngine;
using Xunit;

/// <summary>The cat's animation rules (the action controllers), called in-process.</summary>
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
}
