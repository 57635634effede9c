/*
 * Checks the football ball in ParanormalMap-1: kicks, goals and scores, ownership handover between
 * clients, and the ball's network stream. Trigger messages are sent straight to Ball by name and
 * keys are pressed through Run, then velocity, score texts and RPC output are checked.
 */
using UnityEngine;
using Xunit;

public class FootballTests : GameTest
{
	public FootballTests()
	{
		EnterMap("ParanormalMap-1");
	}

	static Rigidbody2D Ball() { return Get<Rigidbody2D>("/Ball"); }

	[Fact]
	public void KickFacingLeftOncePerTouch()
	{
		Assert.True(IsShown("PanelGameFootStatus"));
		Assert.Equal("0", TextOf("PanelGameFootStatus/UITextScoreBlue"));
		Run("send Ball OnTriggerEnter2D Character_alice", "key LeftAlt");
		Assert.Equal(new Vector2(-2, 10), Ball().velocity);
		// A second LeftAlt without a new trigger entry keeps (-2, 10): one kick per touch.
		Run("key LeftAlt");
		Assert.Equal(new Vector2(-2, 10), Ball().velocity);
	}

	[Fact]
	public void SecondGoalEntryScoresAndTheBallComesBack()
	{
		Run("send Ball OnTriggerEnter2D ColliderRedGoal");
		Assert.Equal("0", TextOf("PanelGameFootStatus/UITextScoreBlue"));
		// The first goal entry changes nothing; the second raises blue to 1 and parks the ball at
		// y -8, kinematic until the 5.1 s wait has passed.
		Run("send Ball OnTriggerEnter2D ColliderRedGoal");
		Assert.Equal("1", TextOf("PanelGameFootStatus/UITextScoreBlue"));
		Assert.Equal("0", TextOf("PanelGameFootStatus/UITextScoreRed"));
		Assert.Equal(-8f, Ball().transform.position.y);
		Assert.True(Ball().isKinematic);
		Run("wait 5.1");
		Assert.Equal(GameObject.Find("/BallCenterPoint").transform.position, Ball().transform.position);
		Assert.False(Ball().isKinematic);
		Assert.Contains("RPC RPCSetScores on PanelGameFootStatus to carol: 0, 1", Output("join carol"));
	}

	[Fact]
	public void OwnershipIsHandedOverAndAskedBack()
	{
		Run("join bob", "request bob Ball", "send Ball OnTriggerEnter2D Character_alice", "key LeftAlt");
		Assert.Equal("bob", Get<PhotonView>("/Ball").owner.name);
		// Once bob owns the ball, alice's kick gives no velocity, and a further touch asks bob for
		// ownership.
		Assert.Equal(Vector2.zero, Ball().velocity);
		Assert.Contains("ownership request for Ball from alice to bob", Output("send Ball OnTriggerEnter2D Character_alice"));
	}

	[Fact]
	public void StreamWritesPositionThenRotationAndTheOtherClientMovesTheBall()
	{
		PhotonStream tWriting = new PhotonStream(true);
		Engine.Call(Ball().GetComponent<BallInteractiveScript>(), "OnPhotonSerializeView", tWriting, null);
		// Writing puts position before rotation; a stream built with false reads the given array
		// in that order.
		Assert.Equal(new object[] { new Vector3(0, 3, 0), Quaternion.identity }, tWriting.ToArray());
		Run("join bob", "request bob Ball");
		Assert.Equal(new Vector3(0, 3, 0), Ball().transform.position);
		Quaternion tRotation = new Quaternion(0, 0, 0.7071068f, 0.7071068f);
		PhotonStream tReading = new PhotonStream(false, new object[] { new Vector3(1, 2, 0), tRotation });
		Engine.Call(Ball().GetComponent<BallInteractiveScript>(), "OnPhotonSerializeView", tReading, null);
		// The read pose shows on the transform only after this wait.
		Run("wait 0.02");
		Assert.Equal(new Vector3(1, 2, 0), Ball().transform.position);
		Assert.Equal(tRotation, Ball().transform.rotation);
	}
}
