/*
 * Checks the bird pet on CountrysideMap: it announces a destination by RPC and flies there facing
 * it, and none appears when bob made the room first.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MonsterTests : GameTest
{
	[Fact]
	public void BirdFliesToItsDestinationFacingIt()
	{
		EnterMap();
		Run("join bob");
		Match tPick = Match.Empty;
		// Polls in 0.02 s steps, at most 1900 times (38 s), for the RPC; its groups give x, y and
		// the time to wait.
		for (int i = 0; i < 1900 && !tPick.Success; i++)
			tPick = Regex.Match(Output("wait 0.02"), @"RPCSetDestination on Pets_Bird_01\(Clone\) to bob: \((\S+), (\S+)\), (\S+), True");
		GameObject tBird = GameObject.Find("Pets_Bird_01(Clone)");
		float[] tValues = { float.Parse(tPick.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(tPick.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(tPick.Groups[3].Value, CultureInfo.InvariantCulture) };
		// Facing is checked only beyond 0.1 on x: a negative x scale means facing left.
		if (System.Math.Abs(tValues[0] - tBird.transform.position.x) > 0.1f) Assert.Equal(tValues[0] < tBird.transform.position.x, tBird.transform.localScale.x < 0);
		Run("wait " + tValues[2].ToString(CultureInfo.InvariantCulture));
		Assert.True(Vector2.Distance(new Vector2(tValues[0], tValues[1]), tBird.transform.position) < 0.08f);
		Assert.Contains("RPCSetDestination on Pets_Bird_01(Clone) to carol: ", Output("join carol"));
		Run("wait 60");
		Assert.True(tBird == null);
	}

	[Fact]
	public void NoBirdFromAClientThatIsNotMaster()
	{
		Run("join bob BBLV3_CountrysideMap");
		EnterMap();
		Run("wait 31");
		Assert.Null(GameObject.Find("Pets_Bird_01(Clone)"));
	}
}
