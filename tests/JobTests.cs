// The jobs of JOBS.md, each through the scripts as the program joins them. The engine's state is
// static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    public JobTests() => Host.Reset(prefs);
    public void Dispose() => File.Delete(prefs);

    [Fact]
    public void J1_LevelButtonsFollowSavedScores()
    {
        var menu = new GameObject("Menu");
        var buttons = Enumerable.Range(2, 15).Select(i => new GameObject("Nivel " + i)).ToArray();
        foreach (var b in buttons) b.AddComponent<Button>();
        var activador = menu.AddComponent<ActivadorBotones>().Set("Boton", buttons);
        PlayerPrefs.SetInt("Score1", 1);
        PlayerPrefs.SetInt("Score15", 3);
        Host.Frame();
        Assert.Equal(new[] { 0, 14 }, Enumerable.Range(0, 15).Where(i => buttons[i].GetComponent<Button>().interactable));
        activador.ResetUILevels();
        Assert.DoesNotContain(buttons, b => b.GetComponent<Button>().interactable);
        Host.Frame();
        Assert.True(buttons[14].GetComponent<Button>().interactable);
    }
}
