using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void AWholeLevelIsPlayedFromTheTargetScreenToLevelComplete()
    {
        Launch();
        Shop();
        Top<GamePlay>();
        Run("wait 2.1");
        for (int i = 0; i < 2; i++)
        {
            ServeCustomer("cash", "cashMachine");
            Run("wait 1");
        }
        LevelComplete complete = Top<LevelComplete>();
        Assert.Equal(2, game.level);
    }
}
