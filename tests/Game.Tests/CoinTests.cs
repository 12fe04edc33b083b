/*
 * Starts scene 2 with a builder that makes a level and a coin trigger at x 0.5. Two frames must
 * then count the coin everywhere it is recorded, and the coin must vanish between 0.5 and 2.1
 * seconds later.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
	[Fact]
	public void CoinTouchingThePlayerCountsAndGoesAway()
	{
		Level level = null;
		collectable coin = null;
		Scene.Load(2, () =>
		{
			level = new Level();
			coin = Scene.Trigger("Coin", 0.5f, 0).Add<collectable>();
		});
		Engine.Frame();
		Engine.Frame();

		Assert.Equal(1, level.manager.coinsCount);
		Assert.Equal("1", level.coinsText.text);
		Assert.Equal(1, level.oru.collectedCoins);
		Assert.True(level.coinsText.transform.parent.Find("CoinsCount").GetComponent<Blink>().DoBlink);
		Engine.Run(0.5f);
		Assert.True(coin != null);
		Engine.Run(1.6f);
		Assert.True(coin == null);
	}
}
