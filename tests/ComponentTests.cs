using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void CurrenciesAreSeededOnceAndShownOnTheMenu()
    {
        Game.Start();
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(200, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(300, PlayerPrefs.GetInt("Gem"));
        Assert.Equal(500, PlayerPrefs.GetInt("Points"));
        Assert.Equal("0", Game.Get<Text>("Cash").text);
    }
}
