/*
 * The shakecamera text tag, the sprite and image animations, and GlobalConfig's asset.
 */
using System;
using System.IO;
using GGJ;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PartsTests
{
    /// <summary>
    /// Has no asset in Resources/Data until the test copies GlobalConfig.asset under its name.
    /// </summary>
    class MissingConfig : ScriptableObjectSingleton<MissingConfig>
    {
    }

    [Theory]
    [InlineData("=0.5,2", 0.5f, 2f)]
    [InlineData("=0.5", 0.5f, 3f)]
    [InlineData("", 1f, 3f)]
    [InlineData("=fast", 1f, 3f)]
    public void TheShakeCameraTagShakesTheCameraForItsDurationAndStrength(string parameters, float duration, float strength)
    {
        Level("L03");
        var camera = Camera.main.transform;
        var origin = camera.position;
        UIManager.inst.DialogText.ShowText($"<shakecamera{parameters}>Hi");
        Assert.True(Said("[text] DialogText: Hi"));
        Run("wait 0.016");
        // Each pass steps about 1/60 s until the camera's x is back at the origin, so frames/60
        // measures the duration, while widest keeps the largest offset on either axis.
        float frames = 1, widest = 0;
        for (; camera.position.x != origin.x; frames++)
        {
            widest = Math.Max(widest, Math.Max(Math.Abs(camera.position.x - origin.x), Math.Abs(camera.position.y - origin.y)));
            // By frame ten the text has finished showing, so the shake runs on after it.
            if (frames == 10) Assert.False(UIManager.inst.DialogText.isShowingText);
            Run("wait 0.016");
        }
        Assert.InRange(frames / 60, duration - 0.05f, duration + 0.05f);
        Assert.InRange(widest, strength * 0.8f, strength);
        Assert.Equal(origin.y, camera.position.y);
    }

    [Fact]
    public void SpritesAndImagesChangeEveryFifthOfASecondAndWrap()
    {
        Level("L03", "wait 0.1");
        var flag = Find<SpriteChange>();
        var hint = Find<ImageChange>();
        hint.gameObject.SetActive(true);
        // Both are expected on their second sprite, then back on the first.
        Run("wait 0.1");
        Assert.Equal(flag.sprites[1], flag.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(hint.sprites[1], hint.GetComponent<Image>().sprite);
        Run("wait 0.2");
        Assert.Equal(flag.sprites[0], flag.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(hint.sprites[0], hint.GetComponent<Image>().sprite);
    }

    [Fact]
    public void GlobalConfigLoadsItsAssetAndAMissingAssetIsLookedUpAgain()
    {
        Assert.NotNull(GlobalConfig.inst);
        // Repeated reads give one instance.
        Assert.Same(GlobalConfig.inst, GlobalConfig.inst);
        var data = Path.Combine(AppContext.BaseDirectory, "Resources", "Data");
        // A missing asset yields null and is found on a later lookup once the file exists; finally
        // removes the copy again.
        Assert.Null(MissingConfig.inst);
        File.Copy(Path.Combine(data, "GlobalConfig.asset"), Path.Combine(data, "MissingConfig.asset"), true);
        try
        {
            Assert.NotNull(MissingConfig.inst);
        }
        finally
        {
            File.Delete(Path.Combine(data, "MissingConfig.asset"));
        }
    }
}
