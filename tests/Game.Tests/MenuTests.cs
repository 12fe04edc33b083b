using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static LevelMenu Card(int level)
	{
		GameObject card = Scene.Obj("Card" + level);
		LevelMenu menu = card.Add<LevelMenu>();
		menu.level = level;
		menu.star1 = Scene.Obj("Star1", card);
		menu.star2 = Scene.Obj("Star2", card);
		menu.star3 = Scene.Obj("Star3", card);
		menu.Number = Scene.Obj("Number", card).Add<Text>();
		menu.LockedStone = Scene.Obj("LockedStone" + level);
		return menu;
	}

	static bool[] Stars(LevelMenu m) { return new[] { m.star1.activeSelf, m.star2.activeSelf, m.star3.activeSelf }; }

	[Fact]
	public void LevelCardsShowLockStarsAndBestScore()
	{
		LevelMenu first = null, second = null, third = null;
		Scene.Load(1, () =>
		{
			Scene.Save(s => { s.ScorePoints[0] = 120; s.LevelStars[0] = 2; });
			Scene.Sound();
			Scene.Manager();
			first = Card(0);
			second = Card(1);
			third = Card(2);
		});
		Engine.Frame();

		Assert.Equal(new[] { true, true, false }, Stars(first));
		Assert.Equal("120", first.Number.text);
		Assert.False(second.LockedStone.activeSelf);
		Assert.Equal(new[] { false, false, false }, Stars(second));
		Assert.True(third.LockedStone.activeSelf);
	}
}
