using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheGameStartsOnTheMainMenu()
    {
        Game.Start();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("[analytics] UI_Navigation : Main_Menu_Screen : Screen_Opened", Game.Log);
    }
}
