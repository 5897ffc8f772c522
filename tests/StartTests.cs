/*
 * Starts the game with given coin and diamond values and checks that the main form displays them.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void MainSceneShowsTheMainFormWithCoinsAndDiamonds()
    {
        Start("{\"Coin\": \"1234567\", \"Diamonds\": 12}");
        Assert.True(Shown("MainUIForm"));
        // 1234567 coins are expected to read as 1.23M, a shortened form in millions.
        Assert.Equal("1.23M", Text("m_txtCoin"));
        Assert.Equal("12", Text("m_txtDiamond"));
    }
}
