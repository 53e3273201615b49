/*
 * Checks the pick-ups on the race level: gift cubes giving a gun, shield or turbo, speed arrows,
 * lasers from the player and the AI cars, skid sounds, and how still or upside-down cars are
 * reset. Tests set giftNum and positions directly and then let the timers run with waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Pickups : Play
{
	static int Lasers() { return Object.FindObjectsOfType<laserShoot>().Length; }

	[Fact]
	public void GiftCubesGiveGunShieldOrTurboUntilTheyRunOut()
	{
		Start(3);
		var car = Player;
		Do("wait 0.02");
		Find<scenesPlayer>("scenesPlayer").countDownTime = 1000;
		foreach (var (gift, part, lasts) in new[] { (1, car.shooter, 10f), (2, car.shield, 10f), (3, car.turbo, 4f) })
		{
			var cube = Find<gift_controller>("giftcube_" + gift);
			// A cube's gift starts between 1 and 3 and is then forced so that each kind is tested.
			Assert.InRange(cube.gift, 1, 3);
			cube.gift = gift;
			Put(car, cube.transform.position);
			Assert.Equal(gift, car.giftNum);
			Assert.True(part.activeSelf);
			Assert.False(cube.GetComponent<MeshRenderer>().enabled || cube.GetComponent<BoxCollider>().enabled);
			car.transform.position = new Vector3(-300, 2.5f, 300);
			Do("wait " + (lasts - 0.1f));
			Assert.True(part.activeSelf);
			Do("wait 0.2");
			Assert.Equal(0, car.giftNum);
			Assert.False(car.shooter.activeSelf || car.shield.activeSelf || car.turbo.activeSelf);
			// The three waits put every gift's last check at 10 seconds after the pick-up, turbo's
			// as 3.9 + 0.2 + 5.9, by when the cube is back with a gift.
			Do("wait " + (9.9f - lasts));
			Assert.True(cube.GetComponent<MeshRenderer>().enabled && cube.GetComponent<BoxCollider>().enabled && cube.haveGift);
		}
	}

	[Fact]
	public void SpeedArrowAndTurboBoostTheGas()
	{
		Start(3);
		var car = Player;
		Do("press 100 350", "wait 3.5");
		Assert.Equal(25, car.BL.motorTorque);
		Put(car, At("speed arrow_1"));
		Do("wait 0.02");
		// The arrow adds 30 to both back wheels for about a second; turbo below adds 50 for 4
		// seconds.
		Assert.Equal(55, car.BL.motorTorque);
		Assert.Equal(55, car.BR.motorTorque);
		Do("wait 1.1");
		Assert.Equal(25, car.BR.motorTorque);
		var cube = Find<gift_controller>("giftcube_1");
		cube.gift = 3;
		Put(car, cube.transform.position);
		Do("wait 0.02");
		Assert.Equal(75, car.BR.motorTorque);
		Do("wait 4");
		Assert.Equal(25, car.BR.motorTorque);
		Do("release", "wait 0.02");
		Put(car, At("speed arrow_1"));
		Do("wait 0.02");
		Assert.Equal(0, car.BL.motorTorque);
	}

	[Fact]
	public void PlayersGunFiresOnATapOnTheRightAtMostOnceASecond()
	{
		Start(3);
		var car = Player;
		Do("wait 0.02");
		car.transform.position = new Vector3(-300, 2.5f, 300);
		car.giftNum = 1;
		Do("wait 1.1", "tap 300 400", "wait 0.02");
		// A tap at x 300 fires nothing; one at x 1000 does.
		Assert.Equal(0, Lasers());
		Do("tap 1000 400", "wait 0.02");
		var laser = Object.FindObjectsOfType<laserShoot>().Single().transform;
		Assert.Equal(car.transform.position.z - 16, laser.position.z, 0);
		Do("tap 1000 400", "wait 0.02");
		Assert.Equal(1, Lasers());
		Do("wait 1", "press 100 350", "press 1000 400", "wait 0.02", "release", "wait 0.02");
		Assert.Equal(2, Lasers());
		Do("wait 8.7");
		// Counting only the waits, 9.8 seconds after the first laser was fired both are still
		// there, and by 10.1 one is gone, having hit nothing.
		Assert.Equal(2, Lasers());
		Do("wait 0.3");
		Assert.Equal(1, Lasers());
	}

	[Fact]
	public void AIGunFiresAtACarInFront()
	{
		Start(3);
		var car = Player;
		var front = Find<AICar>("car_AI_1");
		Do("wait 0.02");
		// only the AI car's right sensor sees the player
		car.transform.position = front.transform.position + front.transform.forward * 40 + front.transform.right * 1.5f;
		Find<AICar>("car_AI_2").giftNum = 1;
		Do("wait 1.3");
		// The second AI car has a gun too but nothing in front, so it doesn't fire.
		Assert.Equal(0, Lasers());
		front.giftNum = 1;
		Do("wait 1");
		Assert.False(car.dead);
		Do("wait 0.3");
		Assert.True(car.dead);
		car.transform.position = new Vector3(-300, 2.5f, -300);
		Do("press 100 350", "wait 0.5");
		// While dead, the car stays stopped even with the gas held: motor off, front brakes at
		// maxBrake, back ones at 100.
		Assert.True(car.dead);
		Assert.Equal(0, car.BL.motorTorque);
		Assert.Equal(car.maxBrake, car.FL.brakeTorque);
		Assert.Equal(100, car.BL.brakeTorque);
		Do("wait 1");
		Assert.False(car.dead);
		Assert.Equal(car.maxTorque, car.BL.motorTorque);
		Assert.Equal(0, Lasers());
	}

	[Fact]
	public void LaserFliesForwardAndStopsACarWithoutAShield()
	{
		Start(3);
		var car = Player;
		var ai = Find<AICar>("car_AI_1");
		Do("wait 3.1");
		car.transform.position = new Vector3(-300, 2.5f, 300);
		car.giftNum = 1;
		ai.giftNum = 2;
		Do("wait 1");
		foreach (bool shield in new[] { true, false })
		{
			ai.transform.position = new Vector3(-300, 2.5f, 240);
			ai.transform.eulerAngles = new Vector3(0, 180, 0);
			Do("tap 1000 400", "wait 0.02");
			var laser = Object.FindObjectsOfType<laserShoot>().Single().transform;
			float z = laser.position.z;
			Do("wait 0.1");
			// The laser moves 20 units of z in 0.1 seconds toward the AI car 60 units away.
			Assert.Equal(z - 20, laser.position.z, 1);
			Do("wait 0.2");
			Assert.Equal(0, Lasers());
			Assert.Equal(!shield, ai.dead);
			Assert.Equal(shield ? ai.maxTorque : 0, ai.BL.motorTorque);
			Assert.Equal(shield ? 0 : 100, ai.BL.brakeTorque);
			// Dropping the shield leaves the second pass unprotected, and the one-second wait lets
			// the gun fire again.
			ai.giftNum = 0;
			Do("wait 1");
		}
		Assert.True(ai.dead);
		Do("wait 8");
		Assert.False(ai.dead);
		Assert.Equal(ai.maxTorque, ai.BL.motorTorque);
	}

	[Fact]
	public void DriftingUnderTheHandbrakeLeavesSkidSoundsThatGoAfterASecond()
	{
		Start(3);
		var car = Player.transform;
		// Only skids within 20 units of the player count, leaving out the AI cars' own.
		System.Func<destroySkidSound[]> skids = () => Object.FindObjectsOfType<destroySkidSound>().Where(s => (s.transform.position - car.position).magnitude < 20).ToArray();
		Do("press 100 350", "wait 11", "tilt 1", "wait 0.3");
		Assert.Empty(skids());
		Do("handbrake on", "wait 0.3");
		var made = skids();
		Assert.NotEmpty(made);
		Do("handbrake off", "tilt 0", "wait 0.5");
		Assert.Contains(made.Last(), Object.FindObjectsOfType<destroySkidSound>());
		Do("wait 0.55");
		// The last skid made is still there 0.5 seconds after the handbrake lifts, and all of them
		// are gone by 1.05.
		Assert.Empty(made.Intersect(Object.FindObjectsOfType<destroySkidSound>()));
	}

	[Fact]
	public void StillCarsGoBackToTheirLastCheckpointAndUpsideDownOnesAreSetUpright()
	{
		Start(3);
		var car = Player;
		var ai = Find<AICar>("car_AI_1");
		Do("wait 0.02");
		ai.maxTorque = 0;
		ai.transform.position = new Vector3(-300, 2.5f, 300);
		car.transform.eulerAngles = new Vector3(0, 90, 180);
		ai.transform.eulerAngles = new Vector3(0, 90, 180);
		Do("wait 2.9");
		Assert.Equal(180, car.transform.eulerAngles.z, 1);
		// Upside down for 2.9 seconds the cars stay so; by 3.1 both are righted, keeping their
		// heading of 90.
		Do("wait 0.2");
		Assert.True((car.transform.eulerAngles - new Vector3(0, 90, 0)).magnitude < 0.01f && (ai.transform.eulerAngles - new Vector3(0, 90, 0)).magnitude < 0.01f);
		car.transform.eulerAngles = ai.transform.eulerAngles = new Vector3(0, 90, 180);
		Do("wait 0.1");
		// Flipped again, neither is righted at once: the count starts over.
		Assert.Equal(180, car.transform.eulerAngles.z, 1);
		Assert.Equal(180, ai.transform.eulerAngles.z, 1);
		Do("wait 3.7");
		Assert.Equal(-300, ai.transform.position.x);
		// Standing still since it was parked, the AI car is still in place about 6.9 seconds on
		// and sent back by 7.0.
		Do("wait 0.1");
		Assert.Equal(At("check_1"), ai.transform.position);
		ai.currentCheckpoint = 0;
		ai.transform.position = new Vector3(-300, 2.5f, 300);
		foreach (var check in new[] { "check_2", "check_3", "check_4" }) Put(car, At(check));
		// Passing check_2, 3 and 4 wraps the count to 0, which sends a car back to check_4.
		Assert.Equal(0, car.currentCheckpoint);
		car.transform.position = new Vector3(-300, 2.5f, -300);
		Do("wait 2.8");
		Assert.Equal(-300, car.transform.position.x, 1);
		Do("wait 0.2");
		Assert.Equal(At("check_4"), car.transform.position);
		car.transform.position = new Vector3(-300, 2.5f, -300);
		Do("wait 0.02");
		Assert.Equal(-300, car.transform.position.x, 1);
		Do("wait 3.8");
		Assert.Equal(-300, ai.transform.position.x);
		Do("wait 0.2");
		Assert.Equal(At("check_4"), ai.transform.position);
	}
}
