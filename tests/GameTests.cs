/*
 * Plays the whole game end to end by running the scene assembly as a separate dotnet process,
 * feeding it text commands and checking what it prints. The constants chain the steps for making
 * slime, making the mould and reaching the final screen, so each test can start from a later
 * stage. Play splits the printed output into parts, and tests read the part between two markers to
 * check only what happened in that span. Timing checks rely on the wait commands, and Count counts
 * text such as interstitial or click-sound lines in a part.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The game, played through the example's scene with its commands, as a player plays them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each tool is pressed in order, with a wait long enough for its pour to finish before the
    /// next tool can be used. The Spoon is held for 3.5 s, which the slime test shows is long
    /// enough for NextButton to appear.
    /// </summary>
    const string MakeSlime = "click Play; wait 1.1; press Powder; wait 4.5; press WaterBottle; wait 4.5; press GlueBox; wait 3; press Colour; wait 4.5; press Spoon; wait 3.5; ";
    /// <summary>
    /// Picks shape 3, fills the mould from the bowl and runs the machine for 6 s.
    /// </summary>
    const string MakeMould = MakeSlime + "click NextButton; click 3; press SlimeBowl; wait 1; click MachineTop; wait 6; ";
    /// <summary>
    /// Goes on to the play screen, adds shape 5 and moves on to the final screen.
    /// </summary>
    const string ToFinal = MakeMould + "click NextButton; click 5; click NextButton; wait 0.1; ";
    const string Interstitial = "ad: Chartboost.showInterstitial";
    const string Click = "sound: one-shot buttonClickSound\n";

    // Commands are split by ';'. The output is split at each 'show @', which names nothing.
    static string[] Play(string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Scene).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process host = Process.Start(start);
        // The host reads one command per line. Closing stdin marks the end of input so the host
        // can finish and exit.
        host.StandardInput.Write(commands.Replace(';', '\n'));
        host.StandardInput.Close();
        // Output is read to the end before waiting, so a full output pipe cannot block the child
        // while the test waits for it to exit.
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        // A command list with n markers yields n+1 parts. parts[i] holds everything printed
        // between marker i and marker i+1.
        return output.Split("@: no active object of that name\n");
    }

    /// <summary>
    /// Regex.Escape makes the search literal, and Matches counts occurrences that do not overlap.
    /// </summary>
    static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;

    [Fact]
    public void StartShowsTheMenuWithMusicAdsAndAnInterstitialAfterEightSeconds()
    {
        // The marker falls 7.8 s in, and the last part covers up to 8.1 s, so the first
        // interstitial must appear in that window.
        string[] parts = Play("show UIRoot; wait 7.8; show @; wait 0.3");
        Assert.Contains("  MainMenu", parts[0]);
        Assert.Contains("sound: play menuBGSound", parts[0]);
        Assert.Contains("ad: AppLovin.InitializeSdk", parts[0]);
        Assert.Contains("ad: Advertisement.Initialize", parts[0]);
        Assert.Contains("ad: AppLovin.ShowAd -10000 -40000", parts[0]);
        Assert.Contains("ad: Chartboost.cacheInterstitial", parts[0]);
        Assert.DoesNotContain(Interstitial, parts[0]);
        Assert.Contains(Interstitial, parts[1]);
    }

    [Fact]
    public void MenuLinksOpenTheirAddresses()
    {
        string output = Play("click PrivacyPolicy; click FeedBack; click MoreGames")[0];
        Assert.Contains("url: https://studio.example/privacy-policy/", output);
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.gooapp", output);
        Assert.Equal(3, Count(output, Click));
    }

    [Fact]
    public void PlayLeadsToSlimeMakingAfterASecondAndSchedulesInterstitials()
    {
        // The screen is still the menu at 0.9 s and has switched to slime making by 1.1 s. One
        // interstitial comes between 1.1 s and 2.1 s, and another in the next 32 s.
        string[] parts = Play("click Play; wait 0.9; show UIRoot; show @; wait 0.2; show UIRoot; show @; wait 1; show @; wait 32; show @");
        Assert.Contains("sound: play shineSound", parts[0]);
        Assert.Contains(Click, parts[0]);
        Assert.Contains("  MainMenu", parts[0]);
        Assert.Contains("  SlimeMaking", parts[1]);
        Assert.DoesNotContain("  MainMenu", parts[1]);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { Count(parts[1], Interstitial), Count(parts[2], Interstitial), Count(parts[3], Interstitial) });
        // Over 64 s, a double click on Play still gives exactly two interstitials, so the second
        // click does not start a second schedule.
        Assert.Equal(2, Count(Play("click Play; click Play; wait 64")[0], Interstitial));
    }

    [Fact]
    public void SlimeIsMadeByPouringInTurnThenMixingWhileTheSpoonIsHeld()
    {
        // A second press on Powder during its pour is refused. Dragging the Spoon 50 units left
        // produces a horizontal flip. Releasing the Spoon stops the mixing sound, and Mixture does
        // not change while it is not held. A further 3 s of holding brings up NextButton.
        string[] parts = Play("click Play; wait 1.1; show Mixture; press Powder; wait 1; press Powder; wait 3.5; press WaterBottle; wait 4.5; press GlueBox; wait 3; "
            + "press Colour; wait 4.5; show Bowl; drag Spoon -50 0; press Spoon; wait 1; release Spoon; show Spoon; show @; show Mixture; wait 1; show Mixture; show @; "
            + "press Spoon; wait 3; show SlimeMaking; click NextButton; show UIRoot");
        Assert.Matches(@"Mixture .*colour=\((1,0,0|0,1,0|1,1,0|0,0,1)\) alpha=0 ", parts[0]);
        Assert.Contains("Powder: cannot be touched", parts[0]);
        Assert.Matches(@"PowderInBowl .*fill=1\n.*WaterInBowl .*fill=1\n.*ColourInBowl .*fill=1\n.*GlueDrop ", parts[0]);
        Assert.Contains("flip=Horizontally", parts[0]);
        Assert.Contains("sound: stop mixing1Sound", parts[0]);
        string[] shows = parts[1].Split('\n');
        // Each show of Mixture prints one line, so two equal lines one second apart mean mixing
        // has not progressed.
        Assert.Equal(shows[0], shows[1]);
        Assert.DoesNotContain("NextButton", parts[0] + parts[1]);
        Assert.Contains("  NextButton", parts[2]);
        Assert.Contains("  MouldMaking", parts[2]);
    }

    [Fact]
    public void MouldTakesTheColourAndShapeThenTheMachineLeadsToThePlayScreen()
    {
        string output = Play(MakeSlime + "show Mixture; click NextButton; click 3; press SlimeBowl; press SlimeBowl; wait 1; show MouldMaking; click MachineTop; wait 6; show MouldMaking; click NextButton; show UIRoot")[0];
        // The colour the slime ended with must carry over to the moulded shape.
        string colour = Regex.Match(output, @"Mixture .*(colour=\S+)").Groups[1].Value;
        Assert.Matches(@"ShapeSlime .*" + Regex.Escape(colour) + " .*fill=1 texture=selectedShapeSlimeTex3", output);
        Assert.Contains("texture=selectedShapeFramesTex3", output);
        Assert.Contains("SlimeBowl: cannot be touched", output);
        Assert.Contains("  MachineTop", output);
        Assert.Contains("sound: play bakingSound", output);
        Assert.Contains("  NextButton", output);
        Assert.Contains("  PlayingScreen", output);
    }

    [Fact]
    public void PlayScreenAddsEachOtherShapeOnceAndTheSlimeBounces()
    {
        string[] parts = Play(MakeMould + "click NextButton; show @; click 3; show @; click 5; click 5; show @; press Slime0; show PlayingScreen; show @; wait 1.1; show PlayingScreen; show @; "
            + "click NextButton; show PlayingScreen; show @; wait 40");
        // Clicking shape 3, which the mould already uses, prints nothing, not even a click.
        Assert.Equal("", parts[1]);
        Assert.Equal(1, Count(parts[2], Click));
        Assert.Matches(@"Slime1 .*texture=slimeTextures5", parts[3]);
        // Once used, the button for shape 3 is greyed to 0.5. Pressing a slime shows a mini slime
        // that is gone 1.1 s later.
        Assert.Matches(@"\n    3 .*colour=\(0.5,0.5,0.5\)", parts[3]);
        Assert.Contains("MiniSlime0", parts[3]);
        Assert.DoesNotContain("MiniSlime", parts[4]);
        Assert.Contains("  FinalObject", parts[5]);
        Assert.DoesNotContain("SlimeScrollView", parts[5]);
        Assert.Contains("ad: Advertisement.Show", parts[5]);
        // No interstitial is shown during the 40 s spent on the final screen.
        Assert.DoesNotContain(Interstitial, parts[6]);
    }

    [Fact]
    public void PlayScreenAddsAtMostEightShapes()
    {
        // With shape 3 already in place, eight more shapes are added. A click on 9 after that is
        // silent and leaves its button at full white.
        string[] parts = Play(MakeMould + "click NextButton; click 0; click 1; click 2; click 4; click 5; click 6; click 7; click 8; show @; click 9; show PlayingScreen");
        Assert.DoesNotContain(Click, parts[1]);
        Assert.Matches(@"\n    9 .*colour=\(1,1,1\)", parts[1]);
        Assert.Contains("  Slime8", parts[1]);
    }

    [Fact]
    public void FinalScreenTakesAScreenshotGoesHomeAndPlaysAgain()
    {
        string home = Play(ToFinal + "click Camera; wait 0.3; click Home; show UIRoot")[0];
        // The path printed after "screenshot:" must name a file that exists on disk.
        Assert.True(File.Exists(Regex.Match(home, "screenshot: (.*)").Groups[1].Value));
        Assert.Contains("  MainMenu", home);
        string[] again = Play(ToFinal + "click PlayAgain; show UIRoot; show @; wait 2.1");
        // PlayAgain resets the slime screen: PowderInBowl, printed two lines below SlimeMaking, is
        // empty again.
        Assert.Matches(@"  SlimeMaking.*\n.*\n.*PowderInBowl .*fill=0", again[0]);
        Assert.Contains(Interstitial, again[1]);
    }

    /// <summary>
    /// Toggles sound on the given screen and puts the screen's state into its own part.
    /// </summary>
    static string Toggle(string panel) => "click Sound; show " + panel + "; show @; ";

    [Fact]
    public void SoundToggleOnEveryScreenAndTheIconsFollow()
    {
        string[] parts = Play("click Sound; show MainMenu; show @; " + MakeSlime + "show SlimeMaking; show @; " + Toggle("SlimeMaking") + Toggle("SlimeMaking")
            + "click NextButton; show MouldMaking; show @; " + Toggle("MouldMaking") + Toggle("MouldMaking")
            + "click 3; press SlimeBowl; wait 1; click MachineTop; wait 6; click NextButton; show PlayingScreen; show @; " + Toggle("PlayingScreen") + "click 5");
        // The game starts unmuted, so the first toggle mutes it. Entries 1, 4 and 7 are new
        // screens reached while muted, which shows that the mute state carries across screens. The
        // other entries alternate with each toggle.
        bool[] on = { false, false, true, false, false, true, false, false, true };
        for (int i = 0; i < on.Length; i++)
        {
            Assert.Contains(on[i] ? "  MusicOn" : "  MusicOff", parts[i]);
            Assert.DoesNotContain(on[i] ? "  MusicOff" : "  MusicOn", parts[i]);
        }
        Assert.Contains("sound: play gameBGSound (muted)", parts[1]);
        // The final click comes after the last toggle has turned sound back on, so it is unmuted.
        Assert.Contains(Click, parts[9]);
    }

    [Fact]
    public void PlayAgainSoonAfterNextKeepsOneInterstitialEvery32Seconds()
    {
        // A restart right after reaching the final screen still gives exactly two interstitials in
        // 64 s, the same rate as a single schedule.
        string[] parts = Play(ToFinal + "click PlayAgain; show @; wait 64");
        Assert.Equal(2, Count(parts[1], Interstitial));
    }
}
