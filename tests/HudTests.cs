/*
 * Checks the flight scene's on-screen text through the GUI_Driver instance. Each test starts on a
 * fresh scene from SceneTest, drives frames, keys and clicks through Example.Run, then reads the
 * text, colour and timer state the driver holds.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
    readonly GUI_Driver gui;

    /// <summary>
    /// The base constructor runs first and rebuilds the scene, so Instance here is the fresh
    /// scene's driver. A later scene reload replaces it, as the last test shows.
    /// </summary>
    public HudTests() => gui = GUI_Driver.Instance;

    [Fact]
    public void HudStartsClearedWithTitleAndThePausedTimer()
    {
        Assert.Equal("Flight Test · Version 1.0", gui.TextObjects.TXT_VER.text);
        Assert.Equal(string.Empty, gui.TextObjects.TXT_IN1.text);
        Assert.Equal(string.Empty, gui.TextObjects.TXT_KBD.text);
        Assert.Equal("PAUSED :Time", gui.TextObjects.TXT_TMR.text);
    }

    [Fact]
    public void DistanceShowsInFeetOrMetresColouredNearHigh()
    {
        Assert.Equal("Distance:  16.4'", gui.TextObjects.TXT_POS.text);
        // At the starting distance the colour is gradient pixel 6, and once the target is moved
        // farther away it switches to pixel 0.
        Assert.Equal(gui.ColorGradient.GetPixel(6, 0), gui.TextObjects.TXT_POS.color);

        gui.Units = GUI_Driver.AltModes.Meters;
        gui.TargetObject = new GameObject("Far") { transform = { position = new Vector3(-3, 9, 16) } };
        Example.Run("0");
        Assert.Equal("Distance:  20.0 m", gui.TextObjects.TXT_POS.text);
        Assert.Equal(gui.ColorGradient.GetPixel(0, 0), gui.TextObjects.TXT_POS.color);

        // After UpdateRange(0, "Other") the readout keeps its last value even though the target
        // moves, so the text still reads 20.0 m.
        gui.UpdateRange(0, "Other");
        gui.TargetObject.transform.position = new Vector3(-3, 0, 6);
        Example.Run("0");
        Assert.Equal("Distance:  20.0 m", gui.TextObjects.TXT_POS.text);
    }

    [Fact]
    public void NoticeFadesInItsLastSecondAndIsCleared()
    {
        Example.Run("1 Q");
        Assert.Equal(">>> Audio Disabled <<<", gui.TextObjects.TXT_HLP.text);
        Assert.Equal("FFFFFF", Helper.ColorToHex(gui.TextObjects.TXT_HLP.color));
        // Counted from the key press, the alpha is still near 1 after 100 frames and about half
        // after 124. After 173 frames the notice is gone and its timer slot is back to zero.
        Example.Run("99");
        Assert.InRange(gui.TextObjects.TXT_HLP.color.a, 0.9f, 1f);
        Example.Run("24");
        Assert.InRange(gui.TextObjects.TXT_HLP.color.a, 0.4f, 0.6f);
        Example.Run("49");
        Assert.Equal(string.Empty, gui.TextObjects.TXT_HLP.text);
        Assert.Equal(0f, gui.MsgTimer[0]);
    }

    [Fact]
    public void KeysToggleHelpAndPauseFullScreenAudioAndQuit()
    {
        Example.Run("click P");
        Assert.Equal(gui.HelpText, gui.TextObjects.TXT_KBD.text);
        Assert.Equal("00FFFF", Helper.ColorToHex(gui.TextObjects.TXT_KBD.color));
        // F1 leaves help and starts the clock, so the timer shows frames per second and elapsed
        // time. Pressing it again returns to the paused help screen.
        Example.Run("1 F1");
        Example.Run("60");
        Assert.Equal(string.Empty, gui.TextObjects.TXT_KBD.text);
        Assert.Matches(@"^\d+ fps / 00:00:0\d :Time$", gui.TextObjects.TXT_TMR.text);
        Example.Run("1 F1");
        Example.Run("60");
        Assert.Equal(gui.HelpText, gui.TextObjects.TXT_KBD.text);
        Assert.Equal("PAUSED :Time", gui.TextObjects.TXT_TMR.text);

        bool fullScreen = Screen.fullScreen;
        Example.Run("1 F11");
        Assert.Equal(!fullScreen, Screen.fullScreen);
        Assert.Equal(fullScreen ? ">>> Full Screen OFF <<<" : ">>> Full Screen ON <<<", gui.TextObjects.TXT_HLP.text);
        Example.Run("1 Q");
        Assert.Equal(">>> Audio Disabled <<<", gui.TextObjects.TXT_HLP.text);
        Assert.Equal(0f, AudioListener.volume);
        Example.Run("1 X");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void SceneModesShowTheirNoticeAndRestartTheTimer()
    {
        Example.Run("click S");
        Assert.Equal(">>> Summary <<<", gui.TextObjects.TXT_HLP.text);
        Assert.False(gui.GuiObjects.PNL_HUD.activeSelf);
        Example.Run("click P");
        Assert.True(gui.GuiObjects.PNL_HUD.activeSelf);

        // R reloads the scene, so the captured driver is replaced and the timer restarts, reading
        // one second after the next 50 frames.
        Example.Run("100 R");
        Example.Run("0");
        Example.Run("click P");
        Example.Run("1 F1");
        Example.Run("50");
        Assert.NotSame(gui, GUI_Driver.Instance);
        Assert.Matches(@"^\d+ fps / 00:00:01 :Time$", GUI_Driver.Instance.TextObjects.TXT_TMR.text);

        Example.Run("click X");
        Assert.True(Host.Quitting);
    }
}
