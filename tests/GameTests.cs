/*
 * Drives the game through Game.Play and checks the text of the last frame. The expectations
 * therefore depend on the scene layout in Game, the stub's 2.8 by 5 view around the origin and its
 * 60-frames-per-second timing. Drop plays a line and then places a copy of one of the spawner's
 * prefabs, 0 for the car and 1 for the bomb, at the player's current position.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		// xUnit builds a new instance for each test, so every test starts without a saved
		// High.pref value and with its scenes rebuilt by Begin.
		System.IO.File.Delete("High.pref");
		Game.Begin();
	}

	static GameObject Drop(int prefab, string line)
	{
		Game.Play(line);
		var car = (CarControl)GameObject.Find("Player").transform.GetComponent(typeof(CarControl));
		var spawner = (SpawnMaster)car.spawner.GetComponent(typeof(SpawnMaster));
		return Object.Instantiate(spawner.objects[prefab], car.transform.position, Quaternion.identity);
	}

	[Fact]
	public void PlayStartsTheRace()
	{
		Assert.Contains("Name(", Game.Play("240,427"));
		Assert.Contains("Road(0.0,3.8) | Score(0.0,0.0) Score : 61", Game.Play("61"));
		// Either prefab may have been spawned, so the test looks for both.
		var spawned = (GameObject.Find("Car") ?? GameObject.Find("Bomb")).transform.position;
		Assert.True(spawned.y == 10 && spawned.x >= -1.5f && spawned.x <= 1.5f);
	}

	[Fact]
	public void SteeringStaysOnTheRoad()
	{
		Game.Play("240,427");
		Assert.Contains("Player(0.1,", Game.Play("D"));
		Assert.Contains("Player(0.0,", Game.Play("A"));
		Assert.Contains("Player(1.6,", Game.Play("430,700 30"));
		Assert.Contains("Player(-1.6,", Game.Play("50,700 40"));
	}

	[Fact]
	public void TrafficAndRoadMove()
	{
		((Obstacle)Drop(0, "").transform.GetComponent(typeof(Obstacle))).move = true;
		Assert.Contains("Car(1.3,-4.0)", Game.Play("40"));
		Game.Play("59");
		Assert.Equal(20, GameObject.Find("Road").transform.position.y);
		Assert.Null(GameObject.Find("Car"));
	}

	[Fact]
	public void CrashEndsTheGame()
	{
		Drop(1, "240,427 30");
		Assert.EndsWith("Player(0.0,-1.9) | Explosion(0.0,-1.9) | Game Over | High Score: 30  Current: 30", Game.Play(""));
		Game.Begin();
		Drop(0, "240,427 5");
		Assert.EndsWith("Game Over | High Score: 30  Current: 5", Game.Play(""));
	}

	[Fact]
	public void RetryAndQuit()
	{
		Drop(1, "240,427 5");
		Game.Play("170,700");
		Drop(1, "240,427");
		Assert.EndsWith("High Score: 5  Current: 1", Game.Play("310,700"));
		Assert.False(PlayerLoop.running);
		Game.Begin();
		Game.Play("Escape");
		Assert.False(PlayerLoop.running);
	}
}
