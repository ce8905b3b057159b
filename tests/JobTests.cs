/*
 * Plays the start in separate processes that share one fresh data folder. A new folder shows the
 * logo and then the creation button with no logged errors, and once a cat named Mimi is created,
 * the next run shows its name instead of the creation button.
 */
using System.IO;
using Xunit;

/// <summary>One test a job, played through the start.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsLogoThenCreationThenMainScreenOnceSaved()
    {
        string data = Play.NewData();
        string first = Play.Run(data, "wait 1", "show", "wait 8", "show");
        Assert.Contains("LogoTexture", Play.After(first, "wait 1"));
        Assert.Contains("CreatCalsaDexBtn", Play.After(first, "wait 8"));
        Assert.DoesNotContain("[Error]", first);
        Assert.DoesNotContain("[Exception]", first);

        Play.Run(data, "wait 8", "type InputName Mimi", "click CreatCalsaDexBtn", "wait 3");
        string again = Play.Run(data, "wait 8", "show");
        Assert.Contains("NickName label=\"Mimi\"", again);
        Assert.DoesNotContain("CreatCalsaDexBtn", Play.After(again, "show"));
    }
}
