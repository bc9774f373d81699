// Each test plays the game through the start program: its levels, its commands and the clock.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	static readonly string[] rooms = { "left", "right", "up", "down" };

	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the static state that tests share:
	/// the prefs file, the points and the opened page. Start's first frame clears the objects of
	/// the last level.
	/// </summary>
	public GameTests()
	{
		File.Delete(PlayerPrefs.path);
		GameManager.points = 0;
		Application.openedURL = null;
	}

	static void Run(params string[] lines)
	{
		// Each command must succeed and return null.
		foreach (string line in lines) Assert.Null(Program.Command(line));
	}

	static T Get<T>(string name) where T : Component
	{
		// Find skips inactive objects, so a missing name fails here with a null dereference.
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void StartShowsStoredScores()
	{
		PlayerPrefs.SetInt("Best", 7);
		Program.Start();
		Assert.Equal("start", Application.loadedLevelName);
		Assert.Equal("7", Get<UILabel>("Best").text);
		// Last has never been stored, so GetInt returns 0.
		Assert.Equal("0", Get<UILabel>("Last").text);
		PlayerPrefs.SetInt("Last", 4);
		// A single frame is expected to pick up the newly stored Last.
		Run("wait 0.02");
		Assert.Equal("4", Get<UILabel>("Last").text);
	}

	[Fact]
	public void PlayOpensAnyOfTheFourRooms()
	{
		HashSet<string> opened = new HashSet<string>();
		// If each room is equally likely, the chance that one of the four never comes up in 40
		// loads is about 4 × 0.75^40, roughly 4 in 100000.
		for (int i = 0; i < 40; i++) {
			Program.Start();
			Run("click Play");
			opened.Add(Application.loadedLevelName);
		}
		Assert.True(opened.SetEquals(rooms));
	}

	[Fact]
	public void SwipeMovesThePlayer()
	{
		Program.Start();
		Run("click Play", "swipe 10 0");
		// A swipe of 10 pixels to the right is expected to give a velocity of 20 to the right.
		Assert.Equal(new Vector2(20, 0), Get<Rigidbody2D>("Player").velocity);
		Assert.True(Get<Animator>("Player").bools["horizontal"]);
		Assert.False(Get<Animator>("Player").bools["vertical"]);
		Assert.StartsWith("woosh", Get<AudioSource>("Player").played.name);
	}

	// The second swipe, turned a quarter from the first move (or straight right after a gap), must do nothing.
	[Theory]
	[InlineData(10, 1, 20, 0)]
	[InlineData(-1, 10, 0, 20)]
	[InlineData(-10, 1, -20, 0)]
	[InlineData(-10, -1, -20, 0)]
	[InlineData(1, -10, 0, -20)]
	[InlineData(1, 1, 0, 0)]
	[InlineData(-1, 1, 0, 0)]
	[InlineData(-1, -1, 0, 0)]
	[InlineData(1, -1, 0, 0)]
	public void SwipeAnglesGapsAndOneSwipeARoom(int dx, int dy, int vx, int vy)
	{
		Program.Start();
		// The second swipe is the expected velocity turned a quarter clockwise. For (10, 1), about
		// 5.7°, the move is right, and then "swipe 0 -20" points down and must change nothing. For
		// the diagonal rows at ±45° and ±135°, no move starts, and the second swipe "0 0" has
		// angle atan2(0, 0) = 0, straight right.
		Run("click Play", "swipe " + dx + " " + dy, "swipe " + vy + " " + -vx);
		Assert.Equal(new Vector2(vx, vy), Get<Rigidbody2D>("Player").velocity);
	}

	[Fact]
	public void MoveOpensTheNextRoomWithAPoint()
	{
		Program.Start();
		// "wait 0.26" is 13 frames after the swipe's frame, and the room must still be the same.
		Run("click Play", "swipe 10 0", "wait 0.26");
		string room = Application.loadedLevelName;
		Assert.Equal(0, GameManager.points);
		// Two more frames are expected to open another room, add one point and store it as Last.
		Run("wait 0.02", "wait 0.02");
		Assert.NotEqual(room, Application.loadedLevelName);
		Assert.Equal(1, GameManager.points);
		Assert.Equal(1, PlayerPrefs.GetInt("Last"));
		Assert.Equal("1", Get<UILabel>("Score").text);
	}

	[Fact]
	public void NoRoomTwiceInARow()
	{
		Program.Start();
		Run("click Play");
		for (int i = 0; i < 30; i++) {
			string room = Application.loadedLevelName;
			// "wait 0.3" is 15 frames, enough for the move to reach a new room.
			Run("swipe 10 0", "wait 0.3");
			Assert.NotEqual(room, Application.loadedLevelName);
			Assert.Contains(Application.loadedLevelName, rooms);
		}
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(5, 5)]
	public void CrashCancelsTheRoomAndRestartsKeepingBest(int best, int expectedBest)
	{
		PlayerPrefs.SetInt("Best", best);
		// Points set before Start are expected to last into the room.
		GameManager.points = 2;
		Program.Start();
		Run("click Play", "swipe 10 0", "hit Wall");
		string room = Application.loadedLevelName;
		Assert.True(Get<Animator>("Player").bools["died"]);
		Assert.Equal("crush", Get<AudioSource>("Player").played.name);
		Assert.Equal(0, Get<Animator>("Compactor").speed);
		Assert.Equal(2, Get<Animator>("Player").speed);
		Assert.Equal(new Vector2(20, 0), Get<Rigidbody2D>("Player").velocity);
		// After the crash, 28 frames keep the room and the points, and frame 29 returns to start
		// with the points at 0. Best becomes 2 over 0, but stays 5 over 2.
		Run("wait 0.56");
		Assert.Equal(room, Application.loadedLevelName);
		Assert.Equal(2, GameManager.points);
		Run("wait 0.02");
		Assert.Equal("start", Application.loadedLevelName);
		Assert.Equal(0, GameManager.points);
		Assert.Equal(expectedBest, PlayerPrefs.GetInt("Best"));
	}

	[Fact]
	public void HitBeforeASwipeResetsTheCompactor()
	{
		GameManager.points = 10;
		Program.Start();
		// The hit on Exit comes before any swipe.
		Run("click Play", "hit Exit");
		Assert.Equal(1, Get<Animator>("Compactor").speed);
		Assert.False(Get<Animator>("Player").bools.ContainsKey("died"));
		Run("hit Wall");
		Assert.True(Get<Animator>("Player").bools["died"]);
		Assert.Equal(1, Get<Animator>("Compactor").speed);
		Assert.Equal(1, Get<Animator>("Player").speed);
	}

	[Fact]
	public void RightDirectionTriggerLetsTheCrashStopThePlayer()
	{
		Program.Start();
		// "wait 0.1" is 5 frames after the crash.
		Run("click Play", "swipe 10 0", "enter Exit", "hit Wall", "wait 0.1");
		Assert.Equal(new Vector2(0, 0), Get<Rigidbody2D>("Player").velocity);
	}

	[Theory]
	[InlineData(12, 1 / 1.8)]
	[InlineData(50, 1 / 0.8)]
	[InlineData(160, 1 / 0.7)]
	public void CompactorPaceFollowsThePoints(int points, double speed)
	{
		GameManager.points = points;
		Program.Start();
		Run("click Play");
		// The expected speeds are written as reciprocals and compared to three decimal places.
		Assert.Equal(speed, Get<Animator>("Compactor").speed, 3);
	}

	[Theory]
	[InlineData(19, false)]
	[InlineData(20, true)]
	public void RatePromptFromTheTwentyFirstPlay(int plays, bool shown)
	{
		PlayerPrefs.SetInt("plays", plays);
		Program.Start();
		Assert.Equal(shown, GameObject.Find("loveit") != null);
		// Each Start counts one more play, and the prompt shows from a stored count of 20.
		Assert.Equal(plays + 1, PlayerPrefs.GetInt("plays"));
	}

	[Fact]
	public void RateOpensTheReviewPage()
	{
		Program.Start();
		Run("click Rate");
		// The page is the Editor_URL that the review call opens.
		Assert.Equal("http://www.studio.example/", Application.openedURL);
	}

	[Fact]
	public void TopBarTakesTheRootWidth()
	{
		Program.Start();
		// The width 640 matches the UI Root panel, while the height 80 stays from SetDimensions.
		Assert.Equal(640, Get<UISprite>("Top").width);
		Assert.Equal(80, Get<UISprite>("Top").height);
	}

	[Fact]
	public void ViewportFitsItsCameraBetweenItsCorners()
	{
		Program.Start();
		// One frame runs the updates before the check.
		Run("wait 0.02");
		Assert.Equal(new Rect(0.2f, 0.4f, 0.6f, 0.4f), Get<Camera>("Viewport").rect);
		// The size 2 equals fullSize 5 times the rect's height 0.4.
		Assert.Equal(2, Get<Camera>("Viewport").orthographicSize);
	}
}
