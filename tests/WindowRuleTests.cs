/*
 * Checks one binding on objects built in code: a root with children A, which holds Inner, and B.
 */
using UnityEngine;
using Xunit;

/// <summary>The interface's bindings, run on the engine stand-in.</summary>
[Collection("game")]
public class WindowRuleTests
{
    [Fact]
    public void APrologueBindingShowsTheNamedChildWithItsContentAndHidesTheOthers()
    {
        GameObject root = new GameObject("Prologue");
        GameObject shown = new GameObject("A");
        GameObject inner = new GameObject("Inner");
        GameObject other = new GameObject("B");
        shown.transform.parent = root.transform;
        inner.transform.parent = shown.transform;
        other.transform.parent = root.transform;
        try
        {
            // Refreshing with A activates that child and leaves its own child active while B is
            // deactivated; destroying the root in finally removes all three.
            root.AddComponent<PrologueBinding>().OnRefreshValue("A");
            Assert.Equal(new[] { true, true, false }, new[] { shown.activeSelf, inner.activeSelf, other.activeSelf });
        }
        finally
        {
            Object.Destroy(root);
        }
    }
}
