/*
 * Checks talking and changes of room. A tap on an avatar starts a conversation, and a conversation
 * can hand the turn to Anna. A portal or a Location set from Lua moves an avatar into another
 * room, which becomes the active one. An avatar turned off takes neither talk nor items, and taps
 * do nothing while a conversation runs. Conversation state is read through DialogueManager and
 * DialogueLua.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using Xunit;

public class TalkTests : Game {

	static GameRoom room(string name) => World.GetInstance().getRoomByName(name);

	/// <summary>
	/// Steps one engine frame at a time until the condition holds, for at most 400 frames, then
	/// asserts it. A condition still false after 400 frames fails the test.
	/// </summary>
	static void waitFor(System.Func<bool> condition){
		for (int i = 0; i < 400 && !condition(); i++){
			Engine.Frame();
		}
		Assert.True(condition());
	}

	[Fact]
	public void aTapOnAnAvatarTalksToIt(){
		GameObject rope = icon("rope");
		run("tap 5 5");
		waitFor(() => DialogueManager.IsConversationActive);
		Assert.True(jon.avatarAnimator.GetBool("talking"));
		// Assert.Null would check only for a null reference; == goes through Object's operator,
		// which also counts a destroyed icon as null.
		Assert.True(rope == null);
		// The icon rebuilt during the talk must also be destroyed one frame after the talk ends.
		GameObject ropeDuringTalk = icon("rope");
		waitFor(() => !DialogueManager.IsConversationActive);
		Assert.False(jon.avatarAnimator.GetBool("talking"));
		run("wait 1");
		Assert.True(ropeDuringTalk == null);
	}

	[Fact]
	public void theConversationHandsTheTurn(){
		// With the hook handed to Anna, the conversation passes the turn to her.
		inventory.changeItemOwner(item("hook"), "Anna");
		run("tap 5 5");
		waitFor(() => DialogueManager.IsConversationActive);
		Assert.Equal("Anna", inventory.currentAvatar.avatarName);
		// The change of turn fades out fully and back in.
		waitFor(() => CameraManager.GetInstance().fadePercent == 1);
		waitFor(() => CameraManager.GetInstance().fadePercent == 0);
		Assert.True(anna.GetComponent<NavMeshAgent>().enabled);
		Assert.False(jon.GetComponent<NavMeshAgent>().enabled);
		// The icons now show Anna's items: her hook is there and Jon's rope is not.
		Assert.NotNull(icon("hook"));
		Assert.Null(icon("rope"));
		Assert.Equal(UIButtonColor.State.Pressed, anna.guiButton.state);
		Assert.True(jon.guiButton.isEnabled);
	}

	[Fact]
	public void aPortalTakesTheAvatarToItsDestination(){
		run("tap 8 0");
		// The console is captured while the engine runs frames until Jon's Lua Location names the
		// Garden and its GardenGate portal.
		string played = log(() => waitFor(() => DialogueLua.GetActorField("Jon", "Location").AsString == "Garden#GardenGate"));
		Assert.Contains("play sound door", played);
		run("wait 1");
		// One more frame puts Jon at the Garden's gate at (40, 0, 0).
		near(new Vector3(40, 0, 0), jon.transform.position);
		Assert.Equal(room("Garden"), jon.currentRoom);
		Assert.False(room("Hall").gameObject.activeSelf);
		Assert.True(room("Garden").gameObject.activeSelf);
		Assert.Equal(room("Garden").skyBox, Camera.main.GetComponent<Skybox>().material);
	}

	[Fact]
	public void aLocationOrALoadedRoomMovesTheAvatar(){
		// A Location with no portal name also brings Jon to (40, 0, 0).
		run("lua Jon Location Garden", "wait 1");
		near(new Vector3(40, 0, 0), jon.transform.position);
		Assert.True(room("Garden").gameObject.activeSelf);
		anna.changeCurrentRoom(room("Garden"), room("Garden").getPortalByName("GardenGate"));
		run("wait 3");
		Assert.Equal(room("Garden"), anna.currentRoom);
		near(new Vector3(40, 0, 0), anna.transform.position);
		// The move also takes Anna off the Hall's avatar list.
		Assert.DoesNotContain(anna, room("Hall").avatarList);
	}

	[Fact]
	public void anAvatarTurnedOffTakesNoTalkAndNoItem(){
		// Turning Anna off disables her GUI button and shows its off icon in place of the on icon.
		run("lua Anna TurnOff true");
		jon.SpeakToSelf("Anna is busy.");
		Assert.False(anna.guiButton.isEnabled);
		Assert.True(anna.guiButtonIconOff.enabled);
		Assert.False(anna.guiButtonIconOn.enabled);
		waitFor(() => !DialogueManager.IsConversationActive);
		pickKey();
		// Neither the gift nor a tap on Anna has any effect.
		run("drag key Anna", "wait 200", "tap 5 5", "wait 200");
		Assert.Equal("Jon", item("key").owner);
		Assert.False(DialogueManager.IsConversationActive);
	}

	[Fact]
	public void tapsDoNothingWhileAConversationRuns(){
		jon.SpeakToSelf("Let me think.");
		// Taps on the floor, on Anna, on the key and on the portal all come during Jon's talk, so
		// he stays at the origin and the key is not picked up.
		run("tap 3 4", "tap 5 5", "tap -3 3", "tap 8 0", "wait 40");
		near(Vector3.zero, jon.transform.position);
		Assert.Null(item("key"));
	}
}
