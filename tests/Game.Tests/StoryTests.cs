/*
 * Tests the story scene at build index 12: the intro video played by PlayVideo, skipping it to
 * level 1 at index 2, and the old man's dialogue run by DialogueManager. Scene.Load's builder
 * ignores the index and runs on every scene load. Each builder therefore checks the active index,
 * so that index 2 gets only its shared objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

public class StoryTests
{
	/// <summary>
	/// These are set by the builder so the test methods can reach the objects it made.
	/// </summary>
	static GameObject canvas, skip, player;
	static PlayVideo video;

	// The story scene's intro: the video canvas (child 3 the skip button) and the player held still.
	static void Intro()
	{
		Scene.Load(12, () =>
		{
			Scene.Sound();
			Scene.Manager();
			// After a skip loads index 2, only the sound and game manager are rebuilt.
			if (SceneManager.GetActiveScene().buildIndex != 12) return;
			Scene.Obj("Main Camera").Add<UnityAds>();
			player = Scene.Obj("Player");
			player.Add<Rigidbody2D>().gravityScale = 0;
			player.Add<Animator>();
			player.Add<PlayerStoryAnim>();
			canvas = Scene.Obj("VideoCanvas");
			GameObject screen = Scene.Obj("Video", canvas);
			Scene.Obj("Frame", canvas);
			Scene.Obj("Title", canvas);
			skip = Scene.Obj("Skip", canvas);
			// The screen starts at 1600 by 100; the first test expects scaleVideo to make it 900
			// tall.
			screen.Add<RectTransform>().sizeDelta = new Vector2(1600, 100);
			screen.Add<scaleVideo>();
			// A one-second video, so 1.1 s of game time runs past its end.
			screen.Add<VideoPlayer>().length = 1;
			video = screen.Add<PlayVideo>();
			video.player = player;
		});
	}

	[Fact]
	public void IntroVideoHidesSkipOnFirstPlayAndFreesThePlayerAtItsEnd()
	{
		Intro();
		Engine.Frame();
		// On the first play the skip button is hidden, firstPlay is cleared, and the player is
		// held kinematic while the video plays.
		Assert.False(skip.activeSelf);
		Assert.False(GameManager.instance.firstPlay);
		Assert.Equal(900f, video.GetComponent<RectTransform>().sizeDelta.y, 0);
		Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);

		Engine.Run(1.1f);
		Assert.False(canvas.activeSelf);
		Assert.True(player.GetComponent<PlayerStoryAnim>().activePlayer);
		// After the video the PlayerPowerup state makes the body kinematic again, and PlayerIdle
		// releases it.
		player.GetComponent<Animator>().Play("PlayerPowerup");
		Engine.Frame();
		Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
		player.GetComponent<Animator>().Play("PlayerIdle");
		Engine.Frame();
		Assert.False(player.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void SkipLoadsLevelOneWithNoAdAndTheFirstPlayIsSaved()
	{
		Intro();
		// firstPlay is still set before the first frame runs.
		Assert.True(GameManager.instance.firstPlay);
		Engine.Frame();
		// A skip loads scene 2 on the next frame with no ad request logged, and firstPlay stays
		// cleared.
		video.SkipVideo();
		Engine.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Analytics Ad Requested"));
		Assert.False(GameManager.instance.firstPlay);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheOldMansDialogueTypesOutAndEndsTheStory(bool skipTheSecondLine)
	{
		Level level = null;
		DialogueManager dialogue = null;
		GameObject nimi = null;
		Scene.Load(12, () =>
		{
			// The level is built in both scenes, but the dialogue objects only in scene 12.
			level = new Level();
			if (SceneManager.GetActiveScene().buildIndex != 12) return;
			GameObject chat = Scene.Obj("ChatPanel");
			GameObject box = Scene.Obj("Dialogue", chat);
			box.Add<AudioSource>();
			dialogue = box.Add<DialogueManager>();
			dialogue.nameText = Scene.Obj("Name", box).Add<Text>();
			dialogue.dialogueText = Scene.Obj("Sentence", box).Add<Text>();
			dialogue.animator = box.Add<Animator>();
			dialogue.nimi = nimi = Scene.Obj("Nimi", box);
			dialogue.pause = level.pause;
			GameObject man = Scene.Trigger("OldMan", 2, 0);
			GameObject bubble = Scene.Obj("Bubble", man);
			Scene.Obj("Text", bubble);
			Scene.Obj("Arrow", bubble);
			// The test shows the second sentence as "Hi" under name2, with Nimi active, and a
			// power-up lifts the player to y 1.2.
			man.Add<oldMan>().dialogue = new Dialogue { name1 = "Old Man", name2 = "Nimi", sentences = new[] { "Hello", "0Hi", "Go" } };
		});
		Engine.Frame();
		// Stepping onto the old man's trigger at x 2 hides the controls and types "Hello" one
		// letter per frame.
		level.player.transform.position = new Vector3(2, 0, 0);
		Engine.Frame();
		Assert.False(level.controls.activeSelf);
		Assert.Equal("Old Man", dialogue.nameText.text);
		Assert.Equal("H", dialogue.dialogueText.text);
		Engine.Frame();
		Assert.Equal("He", dialogue.dialogueText.text);
		Engine.Run(0.1f);
		Assert.Equal("Hello", dialogue.dialogueText.text);

		dialogue.DisplayNextSentence();
		Assert.Equal("Nimi", dialogue.nameText.text);
		Assert.True(nimi.activeSelf);
		if (!skipTheSecondLine)
		{
			Engine.Run(0.1f);
			Assert.Equal("Hi", dialogue.dialogueText.text);
			Assert.Equal(1.2f, level.player.transform.position.y, 3);
			// Putting the player back at y 0 lets the later check tell whether a second power-up
			// happened.
			level.player.transform.position = new Vector3(30, 0, 0);
		}
		dialogue.DisplayNextSentence();
		Engine.Run(0.1f);
		Assert.False(nimi.activeSelf);
		// One power-up: at the end of the second line, or of the last when the second is skipped.
		Assert.Equal(skipTheSecondLine ? 1.2f : 0f, level.player.transform.position.y, 3);
		// The last call ends the dialogue. The controls come back on the next frame, and the chat
		// panel is still up at 1.9 s. By 2.1 s scene 2 is loaded with no ad request.
		dialogue.DisplayNextSentence();
		Engine.Frame();
		Assert.True(level.controls.activeSelf);
		Engine.Run(1.9f);
		Assert.True(dialogue.transform.parent.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Analytics Ad Requested"));
	}
}
