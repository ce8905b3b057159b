/*
 * Checks loading and scene setup inside one in-process game that the game collection shares, each
 * test starting it and then advancing time with Wait before reading the result. Objects a test
 * creates are destroyed at its end, so later tests do not find them.
 */
using UnityEngine;
using Xunit;

/// <summary>Loading (ResourceCenter) and scene setup (SceneSetup), called in the game run in-process.</summary>
[Collection("game")]
public class ResourceRuleTests
{
    [Fact]
    public void AMultiLoadJoiningAPlainLoadUnderWayIsToldAndTheLoadEnds()
    {
        InGame.Start();
        Object[] got = null;
        ResourceCenter.instance.LoadAudio("sfx_cough", null);
        // One frame lets the plain audio load get under way, so the multi-load joins a load
        // already in progress.
        Engine.RunFrame();
        ResourceCenter.instance.MultiLoad(new[] { "sfx_cough" }, ResourceCenter.AssetType.audio, objs => got = objs, false);
        InGame.Wait(0.5f);
        Assert.Equal("sfx_cough", Assert.Single(got).name);
        Assert.True(ResourceCenter.instance.IsLoadingListEmpty());
    }

    [Fact]
    public void AFailedImageLoadStillCallsBackWithNull()
    {
        InGame.Start();
        bool called = false;
        // called ends true only if the callback ran with null; a non-null result or no call leaves
        // it false.
        ResourceCenter.instance.LoadTexture("cat_icon.jpg", o => called = o == null);
        InGame.Wait(0.5f);
        Assert.True(called);
    }

    [Fact]
    public void ASceneWithAnOddLightmapCountBuilds()
    {
        InGame.Start();
        SceneSetup scene = new GameObject("scene").AddComponent<SceneSetup>();
        scene.Lightmaps = new Texture2D[3];
        InGame.Wait(0.5f);
        Assert.Equal(1f, scene.progress);
        Object.Destroy(scene.gameObject);
    }

    [Fact]
    public void ASceneItemFromAFolderIsPlaced()
    {
        InGame.Start();
        GameObject placed = new GameObject("placed");
        SceneSetup scene = new GameObject("scene").AddComponent<SceneSetup>();
        scene.Lightmaps = new Texture2D[0];
        scene.AddElement(placed, "./prop_food_bowl");
        InGame.Wait(0.5f);
        Assert.Equal(1f, scene.progress);
        // Instantiating adds (Clone) to the prefab name, and the placed copy is the scene object's
        // first child.
        Assert.Equal("prop_food_bowl(Clone)", scene.transform.GetChild(0).name);
        Object.Destroy(scene.gameObject);
        Object.Destroy(placed);
    }
}
