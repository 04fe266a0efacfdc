using UnityEngine;
using Xunit;

// One class, so the tests, which share the scene and the static state, run one at a time.
public class LevelTests {

	[Fact]
	public void LevelStart(){
		Level.Load(10);
		GameManager game = GameManager.Instance;

		Assert.Equal(new Vector3(0, 5, 0), game.Player.transform.position);
		Assert.Equal(BallType.Defaut, game.CurrentBallType);
		Assert.Equal(5, GameUiManager.Instance.HealthBar.transform.childCount);
		Assert.Equal("0", GameUiManager.Instance.Score.text);
	}
}
