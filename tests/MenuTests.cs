using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Splash_LoadsTheMainMenuAfterOneAndAHalfSeconds()
	{
		Start(0);
		Do("wait 1.48");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("load", Printed("wait 0.04"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_NewGameOpensTheLevelSelect()
	{
		Start(1);
		Do("frames 1");
		Tap("新游戏");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_EscapeAsksBeforeQuitting()
	{
		Start(1);
		Do("key Escape", "frames 1");
		Assert.True(Shows("退出..!"));
		Assert.False(Shows("新游戏"));
		Tap("取消");
		Do("frames 1");
		Assert.True(Shows("新游戏"));
		Do("key Escape", "frames 1");
		Tap("确定");
		Assert.True(Engine.Quit);
	}
}
