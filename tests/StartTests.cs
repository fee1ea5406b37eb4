using System;
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootPassesToTheMainMenuWithTheDefaultGame()
	{
		string data = Directory.CreateTempSubdirectory("epoch").FullName;
		Environment.SetEnvironmentVariable("EPOCH_DATA", data);
		try
		{
			Host.Player.Start();
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
			GameManager gm = GameManager.Instance;
			Assert.NotNull(gm);
			Assert.Equal(36000, gm.finance.money);
			Assert.Equal("SubaruXV", gm.GetUserCurrentVehicleDetails().vehicleId);
			string view = Host.Player.Show();
			Assert.Contains("windows: MainMenu \"Main Menu\"", view);
			Assert.Contains("Wallet/Money: 36,000", view);
			Assert.Contains("MainMenu/PlayButton", view);
		}
		finally
		{
			Environment.SetEnvironmentVariable("EPOCH_DATA", null);
			Directory.Delete(data, true);
		}
	}
}
