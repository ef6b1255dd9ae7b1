// The main scene: the scares placed in the level (not ShockEffects' children), each in its room, and what ShockEffects' effects take from the house.
using UnityEngine;

public static partial class Scenes
{
	static void BuildLevelScares()
	{
		// a balloon that inflates once the player is in its room (17) and pops near him; one on a string in room 5
		GameObject ballon = Place("Ballon", new Vector3(28f, 1.2f, 18.5f), ":renderer");
		ballon.AddComponent<LODDynamics>();
		ShockBallon shockBallon = ballon.AddComponent<ShockBallon>();
		shockBallon.inflateOnTime = shockBallon.explodeOnTime = shockBallon.doScareSound = true;
		shockBallon.explodeEffect = Resources.Load<GameObject>("balloon_explosion");
		GameObject schnur = Place("BallonSchnur", new Vector3(11.5f, 1.2f, 18.5f), ":renderer ballon");
		schnur.AddComponent<LODDynamics>();
		ShockBallonSchnur shockSchnur = schnur.AddComponent<ShockBallonSchnur>();
		shockSchnur.explodeOnTime = true;
		shockSchnur.explodeEffect = shockBallon.explodeEffect;

		// bats in room 11, ravens in the garden east of the house
		Flock("Bats", new Vector3(-28.5f, 1f, -18.5f)).AddComponent<ShockBatStart>();
		Flock("Ravens", new Vector3(35f, 1f, -5f)).AddComponent<ShockRavenStart>();

		// a spot in room 16 that holds the player while he is in that room
		ShockBlockPlayer block = Make("BlockPlayer").AddComponent<ShockBlockPlayer>();
		block.transform.position = new Vector3(-12f, 0f, 18f);
		block.distance = 2f;
		block.useRoomID = true;
		block.roomID = 16;

		// two candles in the bedroom (15) that go out one by one when the player comes near
		ShockCandleBlowOutControlled blowOut = Make("CandlesBlowOut").AddComponent<ShockCandleBlowOutControlled>();
		blowOut.transform.position = new Vector3(-28f, 0f, 12f);
		blowOut.candles = new[] { CandleHolder("Kerze16", new Vector3(-29f, 1f, 13f), 16), CandleHolder("Kerze17", new Vector3(-27f, 1f, 13f), 17) };

		// rats running through room 13, spiders through room 8
		Swarm("RatSwarm", "rats", new Vector3(-27f, 0f, 8f), new Vector3(2.5f, 0f, -1.5f)).AddComponent<ShockMassiveRatRun>();
		Swarm("SpiderSwarm", "spiders", new Vector3(13f, 0f, -8f), new Vector3(2.5f, 0f, 1.5f)).AddComponent<ShockMassiveSpiderRun>();

		// a painting in room 4 that changes while behind the player
		GameObject paintings = Place("Paintings", new Vector3(6f, 1.6f, 19.5f), "painting/var1:renderer painting/var2:renderer");
		paintings.AddComponent<ShockPaintingsXChange>();

		// a rat behind a door in room 9 that runs out at the player when it opens
		GameObject door = Place("RatRunDoor", new Vector3(27f, 1f, 8f), ":door+renderer griff_vorne:highlight griff_hinten:highlight tuere:box");
		door.GetComponent<ObjectDoor>().itemDoorID = 30;
		GameObject ratRun = Place("RatRun", new Vector3(27f, 0f, 9f), "rat:anim rat/pos_01 rat/pos_02 rat/pos_03 rat/pos_04");
		for (int i = 1; i <= 4; i++)
			ratRun.transform.Find("rat/pos_0" + i).localPosition = new Vector3(0f, 0f, -1.5f * i);
		ShockRatRun rats = ratRun.AddComponent<ShockRatRun>();
		rats.useTriggerZone = false;
		rats.useDoorTrigger = true;
		rats.door = door.GetComponent<ObjectDoor>();

		// a shadow in room 2 that fades in with distance and goes under the flashlight; one in room 10 that bursts
		GameObject ghost = Place("ShadowDisappear", new Vector3(-8f, 0f, 18f), ":renderer");
		ghost.AddComponent<ShockShadowDisappear>().reactToFlashlight = true;
		GameObject shadow = Place("ShadowExplode", new Vector3(27f, 0f, -8f), "shadow:renderer shadow/particles triggerPos");
		shadow.AddComponent<ShockShadowExplode>();

		// the wind gusts from half past four
		ShockWindGust gust = Make("WindGust").AddComponent<ShockWindGust>();
		gust.transform.position = RoomCentre(0);
		gust.useStartingTime = true;
		gust.startTimeHours = 16;
		gust.startTimeMinutes = 30;

		// the hamster in its cage in room 14, eating or idling and squeaking now and then
		GameObject kaefig = Place("Hamsterkaefig", new Vector3(-27f, 1f, -8f), ":renderer hamster:anim");
		kaefig.transform.Find("hamster").gameObject.AddComponent<HamsterAnimation>();
		kaefig.transform.Find("hamster").gameObject.AddComponent<SoundHamsterSqweese>();

		// the cymbal monkey on the toy train's last track part, which the train's effect shows
		GameObject monkey = Make("ToyTrainMonkey", GameObject.Find("ShockEffects/EffectToyTrain/partList/part_01").transform);
		Build(monkey, ":anim");
		monkey.AddComponent<ToyTrainMonkey>();
	}

	// bats or ravens: a bird that flies from its place to its destPos, 20 m on and 5 m up
	static GameObject Flock(string name, Vector3 position)
	{
		GameObject go = Place(name, position, "bird:anim bird/destPos");
		go.transform.Find("bird/destPos").position = position + new Vector3(0f, 5f, 20f);
		return go;
	}

	// rats or spiders: two animals that start behind the trigger at position and run on over two waypoint pairs, way apart
	static GameObject Swarm(string name, string group, Vector3 position, Vector3 way)
	{
		GameObject swarm = Place(name, position, group + "/a:anim " + group + "/b:anim triggerPos wayposList/waypoint_00_left wayposList/waypoint_00_right wayposList/waypoint_01_left wayposList/waypoint_01_right");
		swarm.transform.Find(group).position = position - way;
		for (int i = 0; i < 2; i++)
		{
			swarm.transform.Find("wayposList/waypoint_0" + i + "_left").position = position + way * (i + 1) - Vector3.right;
			swarm.transform.Find("wayposList/waypoint_0" + i + "_right").position = position + way * (i + 1) + Vector3.right;
		}
		return swarm;
	}
}
