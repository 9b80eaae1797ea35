using UnityEngine;
using Xunit;

public class ConfigTests : GameTest
{
	[Fact]
	public void EveryTableReadsBackThroughTheFieldAScriptReads()
	{
		LoadGame();
		Assert.Equal("M4A1", ConfigOfGunBase.GunBase[1001].gunName);
		Assert.Equal("列兵", JunXian.junxian[1].rankName);
		Assert.Equal(1, GameInfo.DicGameInfo[1].rewardId);
		Assert.Equal("大本营", BuildList.BList["80011"].name);
	}
}
