/*
 * Boots a fresh game and checks that it reaches the main menu with the default 36,000 wallet and
 * default vehicle, both in GameManager and in the rendered view text.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameRun
{
	[Fact]
	public void BootPassesToTheMainMenuWithTheDefaultGame()
	{
		Host.Player.Start();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		GameManager gm = GameManager.Instance;
		Assert.NotNull(gm);
		Assert.Equal(36000, gm.finance.money);
		Assert.Equal("SubaruXV", gm.GetUserCurrentVehicleDetails().vehicleId);
		string view = Show();
		Assert.Contains("windows: MainMenu \"Main Menu\"", view);
		Assert.Contains("Wallet/Money: 36,000", view);
		Assert.Contains("MainMenu/PlayButton", view);
	}
}
