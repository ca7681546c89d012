/*
 * Scripts the start flow through the UI: a new account shows the server's pid on the pass panel,
 * and closing the panel fills the HP and level labels and saves that pid.
 */
using Play;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewAccountGoesThroughThePassPanelToTheFirstMonster()
    {
        Start();
        Run("wait 1");
        Assert.Equal("New Account", Label("PXInit/idLabel"));
        Run("click newAccountBtn", "wait 2");
        string pid = ZallaDexLogin.GameServer.playerInfo.pid;
        Assert.Equal(pid, Label("PXInit/passPanel/id"));
        // The HP label stays empty while the pass panel is open; it only fills after the close.
        Assert.Equal("", Label("m_Clontrol/m_BakemonoHP"));
        Run("click passPanel/closeBtn", "wait 6");
        Assert.EndsWith(" HP", Label("m_Clontrol/m_BakemonoHP"));
        Assert.Equal("0 / 10", Label("m_Clontrol/m_LevelPointLabel"));
        Assert.Equal(pid, UnityEngine.PlayerPrefs.GetString("pid"));
    }
}
