// The main scene: chapters: ChapterController with chapter_01 .. chapter_20 (each with its level-end note), and
// ShockEffects with every effect ChapterDefines configures, each with the children its own script finds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HighlightingSystem;
using UnityEngine;

public static partial class Scenes
{
	// the parts a child carries in the tables below ("path:part+part")
	static readonly Dictionary<string, Action<GameObject>> parts = new Dictionary<string, Action<GameObject>>
	{
		{ "audio", g => g.AddComponent<MIVEZOAudioSource>().soundFile = Resources.Load<AudioClip>(g.name) },
		{ "anim", g => g.AddComponent<Animation>() },
		{ "renderer", g => g.AddComponent<MeshRenderer>() },
		{ "highlight", g => g.AddComponent<HighlightableObject>() },
		{ "box", g => g.AddComponent<BoxCollider>() },
		{ "mesh", g => g.AddComponent<MeshCollider>() },
		{ "capsule", g => g.AddComponent<CapsuleCollider>() },
		{ "room", g => g.AddComponent<RoomID>() },
		{ "light", g => g.AddComponent<Light>() },
		{ "door", g => g.AddComponent<ObjectDoor>() },
		{ "blocked", g => g.AddComponent<FurnitureXChangeBlockedRoomList>().blockedRooms = new[] { RoomInfo.Room.KUECHE } },
		{ "rigidbody", g => g.AddComponent<Rigidbody>() },
		{ "augen", g => { ShockBuestenAugen augen = g.AddComponent<ShockBuestenAugen>(); augen.augeLinks = Make("augeLinks", g.transform).transform; augen.augeRechts = Make("augeRechts", g.transform).transform; } },
		{ "move", g => g.AddComponent<ShockBuestenMove>() },
		{ "rise", g => g.AddComponent<ShockBuestenRise>().buesteRenderer = g.GetComponent<Renderer>() },
	};

	// an animated figure with its body's renderer
	static string Figure(string name) { return name + ":anim " + name + "/Body:renderer"; }

	// a door of the house with the handles and the leaf ObjectDoor finds
	static string Door(string name) { return name + ":door+renderer " + name + "/griff_vorne:highlight " + name + "/griff_hinten:highlight " + name + "/tuere:box"; }

	// ShockEffects' children as ChapterDefines finds them: name, the effect's script, and the children that script finds
	// (a child named after a public field of the script is what the inspector puts in that field)
	static readonly (string name, Func<GameObject, MonoBehaviour> add, string children)[] effects =
	{
		("EffectPrisonedInHouse", g => Prison(g.AddComponent<ShockPrisonedInHouse>()), "brett_00 brett_01"),
		("SoundCarPassby", g => g.AddComponent<SoundCarPassby>(), "sound1:audio sound2:audio sound3:audio positions/pos"),
		("SoundChurchBells", g => g.AddComponent<SoundChurchbells>(), "pos"),
		("SoundGrassMove", g => g.AddComponent<SoundGrassMove>(), "pos"),
		("SoundGrillen", g => g.AddComponent<SoundGrillen>(), ""),
		("SoundOwl", g => g.AddComponent<SoundOwl>(), "pos"),
		("EffectChildCry", g => g.AddComponent<ShockChildCry>(), "insideList/pos:room outsideList/pos"),
		("EffectFootstepFollower", g => g.AddComponent<ShockFootstepFollower>(), ""),
		("EffectRumbleInTheHouse", g => g.AddComponent<RandomSoundRumbleInTheHouse>(), "pos"),
		("EffectWasserhahnTropft", g => HouseTaps(g.AddComponent<ShockWasserhahnTropfen>()), ""),
		("EffectPhoneRing", g => g.AddComponent<ShockPhoneRing>(), "phone"),
		("EffectDoorbell", g => Doorbell(g.AddComponent<ShockDoorbell>()), Figure("clown") + " refPos1 refPos2 door refObjectRenderer:renderer"),
		("EffectPianoDing", g => At(g.AddComponent<ShockPianoDing>(), GameObject.Find("Klavier").transform.position), "piano"),
		("EffectPsst", g => g.AddComponent<ShockPsst>(), ""),
		("EffectFurnitureXChange", g => g.AddComponent<ShockFurnitureXChange>(), "groupVar1/chairs:blocked groupVar1/chairs/chair groupVar2/chairs groupVar2/chairs/chair"),
		("EffectBuesten", g => Buesten(g.AddComponent<ShockBuesten>()), ""),
		("EffectSmallDog", g => SmallDog(g.AddComponent<ShockSmallDog>()), "pos " + Figure("clown") + " refObjects/ref0:renderer refObjects/ref1:renderer refObjects/ref2:renderer"),
		("EffectSpiegelSchlafzimmer", g => At(g.AddComponent<ShockSpiegelSchlafzimmer>(), new Vector3(-29f, 1.5f, 18.5f), s => s.roomID = RoomInfo.Room.SCHLAFZIMMER), "spiegel:renderer+box+highlight"),
		("EffectSenso", g => g.AddComponent<ShockSenso>(), "senso:renderer+capsule+highlight"
			+ " senso/button_blau:highlight+mesh senso/button_rot:highlight+mesh senso/button_gruen:highlight+mesh senso/button_gelb:highlight+mesh"
			+ " senso/button_blau/light senso/button_rot/light senso/button_gruen/light senso/button_gelb/light"
			+ " sensoPos0 sensoPos1 sensoPos2 sensoPos3 sensoPos4 sensoPos5 sensoPos6 sensoPos7 sensoPos8 sensoPos9"),
		("EffectToyTrain", g => ToyTrain(g.AddComponent<ShockToyTrain>()), "refPos1 refPos2 refPos3 path/pos_00 path/pos_01 tunnel partList/part_00 partList/part_01"
			+ " zug/lok zug/wagen1 zug/wagen2 " + Door("door1") + " " + Door("door2") + " " + Door("door3")),
		("EffectChicken", g => g.AddComponent<ShockChicken>(), "chicken:anim"),
		("EffectDoors", g => Doors(g.AddComponent<ShockDoors>()), ""),
		("EffectDreirad", g => Dreirad(g.AddComponent<ShockDreirad>()), "dreiradPos1:audio dreiradPos1/main/lenker/rad_vorne:renderer dreiradPos1/main/rad_hinten"
			+ " dreiradPos2:audio dreiradPos2/main/lenker/rad_vorne:renderer dreiradPos2/main/rad_hinten refPos1 refPos2 dreiradBase "
			+ Door("garagentuere") + " " + Door("kuechenTuere")),
		("EffectEiswagen", g => Eiswagen(g, new Vector3(-50f, 0f, 35f), 10f), ""),
		("EffectHamster", g => Hamster(g.AddComponent<ShockHamster>()), "hamster:anim kaefig:renderer+highlight+box kaefig/kaefigTuere hamsterPosList/pos"),
		("EffectMorsezeichen", g => Morsezeichen(g.AddComponent<ShockMorsezeichen>()), "flare:renderer"),
		("EffectNewtonCradle", g => g.AddComponent<ShockNewtonCradle>(), ""),
		("EffectSchaukelstuhl", g => g.AddComponent<ShockSchaukelstuhl>(), "schaukelstuhl"),
		("EffectToyCubes", g => ToyCubes(g.AddComponent<ShockToyCubes>()), "cubeGroups/cubes_00 cubeGroups/cubes_01 " + Door("door")),
		("EffectWindowSlam", g => HouseWindows(g.AddComponent<ShockWindowSlam>()), ""),
		("EffectEroticScare", g => g.AddComponent<ShockEroticScare>(), ""),
		("EffectLeichensaecke", g => At(g.AddComponent<ShockLeichensaecke>(), new Vector3(-58.842f, 1f, 20.792f) - houseOffset), "leichensaecke/sack:anim blood"),
		("EffectSchuhspur", g => g.AddComponent<ShockSchuhspur>(), "schuhe"),
		("EffectKleiderpuppe", g => Kleiderpuppe(g.AddComponent<ShockKleiderpuppe>()), "kleiderpuppen/puppe_00:renderer kleiderpuppen/puppe_01:renderer"),
		("EffectBuecherstapel", g => At(g.AddComponent<ShockBuecherstapel>(), RoomCentre(8) + new Vector3(3f, 0.2f, 3f)), "stapel stapelExplode/buch_00:rigidbody stapelExplode/buch_01:rigidbody"),
		("EffectMoebelStapel", g => g.AddComponent<ShockMoebelStapel>(), "furniture soundPos"),
		("EffectNachbar", g => Nachbar(g.AddComponent<ShockNachbar>()), "Nachbar:anim refPos " + Figure("clown") + " door vicky"),
		("EffectAnrufbeantworter", g => Anrufbeantworter(g.AddComponent<ShockAnrufbeantworter>()), "anrufbeantworter:highlight+box flare refPos " + Door("door")),
		("EffectTelefonPolizei", g => At(g.AddComponent<ShockTelefonPolizei>(), RoomCentre(7) + new Vector3(4f, 1f, -1f)), "telefon:highlight+box telefon/kabel telefon/hoerer kabel_los kabel_heil"),
		("EffectCritters", g => Critters(g.AddComponent<ShockCritters>()), "flyGroups/flies_00 flyGroups/flies_01 flyGroups/flies_02 flyGroups/flies_03 flyGroups/flies_04"),
		("EffectShadows", g => g.AddComponent<ShockShadows>(), "shadowAnims/shadow:anim"),
		("EffectGirlInDoor", g => GirlInDoor(g.AddComponent<ShockGirlInDoor>()), ":renderer " + Door("door")),
		("EffectClown", g => Clown(g.AddComponent<ShockClown>()), Figure("ClownDigging")),
		("EffectClownInMirror", g => ClownInMirror(g.AddComponent<ShockClownInMirror>()), "mirror/spiegel:renderer"),
		("EffectClownHorn", g => g.AddComponent<ShockClownHorn>(), ""),
		("EffectLuftballons", g => Luftballons(g.AddComponent<ShockLuftballons>()), "ballons/ballon_00 ballons/ballon_01 ballons/ballon_02 ballons/ballon_03"),
		("DollBaby", g => At(g.AddComponent<ShockDollBaby>(), new Vector3(12f, 0f, 11f), d => d.baseRoomID = 5), "BabyDoll:anim"),
		("DollBoy", g => At(g.AddComponent<ShockDollBoy>(), new Vector3(-12f, 0f, -18f), d => d.baseRoomID = 18), "BoyDoll:anim"),
		("DollDemonic", g => At(g.AddComponent<ShockDollDemonic>(), new Vector3(12f, 0f, -2f), d => d.baseRoomID = 8), "DemonicDoll:anim"),
		("DollHalloween", g => At(g.AddComponent<ShockDollHalloween>(), new Vector3(28f, 0f, 14f), d => d.baseRoomID = 17), "HalloweenDoll:anim"),
		("DollJackInTheBox", g => Jack(g.AddComponent<ShockDollJackInTheBox>()), "JackBadOben:anim JackBadUnten:anim JackInTheBoxDoll:anim"
			+ " JackInTheBoxDoll/JackInTheBox_M_G/M_Box:highlight+box"),
		("DollLaughing", g => At(g.AddComponent<ShockDollLaughing>(), new Vector3(-22f, 0f, -8f), d => d.baseRoomID = 14), "LaughingDoll:anim"),
		("DollMonkey", g => At(g.AddComponent<ShockDollMonkey>(), new Vector3(22f, 0f, 18f), d => d.baseRoomID = 17), "Monkey:anim"),
		("EffectDollsExtreme", g => DollsExtreme(g.AddComponent<ShockDollsExtreme>()), "BoyDoll:anim BabyDoll:anim HalloweenDoll:anim LaughingDoll:anim"
			+ " DemonicDoll:anim Monkey:anim refPos1:renderer refPos2:renderer refPos3:renderer refPos4:renderer refPos5:renderer objectToRemove " + Door("door")),
	};

	// the house locked by its windows and the back door of room 5
	static ShockPrisonedInHouse Prison(ShockPrisonedInHouse shock)
	{
		shock.windows = UnityEngine.Object.FindObjectsOfType<ObjectWindow>();
		shock.backDoor = GameObject.Find("Hintertuer").GetComponent<ObjectDoor>();
		return shock;
	}

	// the jack in its box in room 16, where its tune is heard, and the ones that wait in the two toilets
	static ShockDollJackInTheBox Jack(ShockDollJackInTheBox shock)
	{
		shock.wcOben = GameObject.Find("ToiletteOben").GetComponent<ObjectToiletteOben>();
		shock.wcUnten = GameObject.Find("ToiletteUnten").GetComponent<ObjectToiletteUnten>();
		shock.transform.position = RoomCentre(16) + new Vector3(-3f, 0.5f, -3f);
		Put(shock, "JackBadOben", shock.wcOben.transform.position);
		Put(shock, "JackBadUnten", shock.wcUnten.transform.position);
		return shock;
	}

	// the bathroom mirror the clown flashes in, its first material, on the bathroom's west wall
	static ShockClownInMirror ClownInMirror(ShockClownInMirror shock)
	{
		shock.roomID = new[] { RoomInfo.Room.BADEZIMMER };
		shock.materialID = new[] { 0 };
		shock.transform.position = RoomCentre(RoomInfo.Room.BADEZIMMER) + new Vector3(-4.8f, 1.4f, 1f);
		return shock;
	}

	// an effect at its place in the house, with the room numbers its script reads
	static T At<T>(T shock, Vector3 position, Action<T> rooms = null) where T : MonoBehaviour
	{
		shock.transform.position = position;
		rooms?.Invoke(shock);
		return shock;
	}

	// a child of an effect made at its place, before the table gives it its parts
	static GameObject Put(MonoBehaviour shock, string path, Vector3 position)
	{
		GameObject go = Make(path, shock.transform);
		go.transform.position = position;
		return go;
	}

	// the doorbell's spots in room 4 (where the effect stands, a hand below the floor so that `go` ends within the half
	// metre the script asks) and in room 7; the door in room 4's north wall with its window (the reference object) and
	// the clown outside; Nightfall's cartridge in the hall, kept away until the event is over
	static ShockDoorbell Doorbell(ShockDoorbell shock)
	{
		shock.transform.position = new Vector3(8.5f, -0.15f, 18.3f);
		Put(shock, "refPos2", new Vector3(11.5f, 0f, 1.5f));
		Put(shock, "door", new Vector3(8.5f, 1f, 19.9f));
		Put(shock, "refObjectRenderer", new Vector3(8.5f, 1.5f, 19.9f));
		Put(shock, "clown", new Vector3(8.5f, 0f, 21.5f));
		Put(shock, "clown/Body", new Vector3(8.5f, 1f, 21.5f));
		shock.nightfallModul = GameObject.Find("item_00_atari_cardridge_01_nightfall");
		return shock;
	}

	// the neighbour's spot in room 4 by the door in its north wall (a hand below the floor, as the doorbell's), the
	// neighbour behind that door, the clown where the script turns the camera (337 degrees)
	static ShockNachbar Nachbar(ShockNachbar shock)
	{
		shock.transform.position = new Vector3(2f, -0.15f, 18.8f);
		Put(shock, "door", new Vector3(2f, 1f, 19.9f));
		Put(shock, "Nachbar", new Vector3(2f, 0f, 20.5f));
		Put(shock, "clown", new Vector3(1.1f, 0f, 21f));
		return shock;
	}

	// the dolls' room 11 with its door to room 18, the monkey by it, the five places along the walls where the dolls
	// appear (on the floor, where `go` brings the player within the 1.2 m the script asks), each doll at its place
	static ShockDollsExtreme DollsExtreme(ShockDollsExtreme shock)
	{
		shock.roomID = 11;
		shock.transform.position = new Vector3(-24f, 0f, -13f);
		Put(shock, "door", new Vector3(-20.1f, 0f, -13f));
		string[] dolls = { "BoyDoll", "BabyDoll", "HalloweenDoll", "LaughingDoll", "DemonicDoll" };
		Vector3[] places = { new Vector3(-28f, 0f, -12f), new Vector3(-28f, 0f, -16f), new Vector3(-25f, 0f, -18.5f), new Vector3(-22f, 0f, -18f), new Vector3(-22f, 0f, -11.5f) };
		for (int i = 0; i < 5; i++)
		{
			Put(shock, "refPos" + (i + 1), places[i]);
			Put(shock, dolls[i], places[i] + new Vector3(0f, 0.5f, 0f));
		}
		return shock;
	}

	// the flare seen from room 13 through its west wall, the cellar door that locks the player in there
	static ShockMorsezeichen Morsezeichen(ShockMorsezeichen shock)
	{
		shock.transform.position = new Vector3(-26.5f, 1.5f, 4f);
		Put(shock, "flare", new Vector3(-29.5f, 1.5f, 4f));
		shock.roomDoor = GameObject.Find("Kellertuer").GetComponent<ObjectDoor>();
		return shock;
	}

	// the girl in room 17 behind the door in the garage's (9) north wall
	static ShockGirlInDoor GirlInDoor(ShockGirlInDoor shock)
	{
		shock.roomID = 9;
		shock.transform.position = new Vector3(21.5f, 0f, 10.8f);
		Put(shock, "door", new Vector3(21f, 0f, 9.7f));
		Put(shock, "door/griff_vorne", new Vector3(21.8f, 1f, 9.65f));
		Put(shock, "door/griff_hinten", new Vector3(21.8f, 1f, 9.75f));
		return shock;
	}

	// the ice-cream van with its melody and motor, both heard while it drives, and its way, pos_00 .. pos_10 eastwards
	// from start
	static ShockEiswagen Eiswagen(GameObject go, Vector3 start, float step)
	{
		ShockEiswagen van = go.AddComponent<ShockEiswagen>();
		Build(go, "Eiswagen:audio Eiswagen/reifen1 Eiswagen/reifen2 Eiswagen/reifen3 Eiswagen/reifen4 Eiswagen/lights Eiswagen/soundMotor:audio");
		foreach (MIVEZOAudioSource sound in go.GetComponentsInChildren<MIVEZOAudioSource>())
		{
			sound.playOnActivate = sound.loopSound = true;
			sound.maxDistToCamera = 100f;
		}
		for (int i = 0; i <= 10; i++)
		{
			Transform pos = Make("waypoints/pos_" + i.ToString("00"), go.transform).transform;
			pos.position = start + new Vector3(step * i, 0f, 0f);
			pos.rotation = Quaternion.Euler(0f, 90f, 0f);
		}
		return van;
	}

	// the kitchen's fridge door, microwave and hiding places; the hamster to take (kept inactive, as a prefab)
	static ShockHamster Hamster(ShockHamster shock)
	{
		shock.kuehlschrankTuere = GameObject.Find("Kuehlschrank/kuehlschrank_tuere_oben").GetComponent<ObjectFridgeDoor>();
		shock.mikrowelle = GameObject.Find("Mikrowelle").GetComponent<ObjectMikrowelle>();
		shock.hamsterPosBackofen = GameObject.Find("Herd/backblech/hamsterPos").transform;
		shock.hamsterPosKuehlschrank = GameObject.Find("Kuehlschrank/hamsterPos").transform;
		shock.ItemHamster = Make("ItemHamster", shock.transform);
		Build(shock.ItemHamster, ":anim hamster_mesh:highlight");
		shock.ItemHamster.AddComponent<ItemID>().itemID = 34;
		shock.ItemHamster.AddComponent<ObjectHamster>();
		shock.ItemHamster.SetActive(false);
		return shock;
	}

	// the door in room 18 that creaks open a bit when the player comes within 2 m of the spot in the room's south, 6 m
	// before it, and slams when he comes within 3 m of it
	static ShockDoors Doors(ShockDoors shock)
	{
		shock.transform.position = RoomCentre(18) + new Vector3(0f, 0f, 3f);
		Build(shock.gameObject, Door("doors/door") + " doors/door/triggerPos");
		ObjectDoor door = shock.GetComponentInChildren<ObjectDoor>();
		door.scareOpenDoorABitTriggerPos = door.transform.Find("triggerPos");
		door.scareOpenDoorABitTriggerPos.localPosition = new Vector3(0f, 0f, -6f);
		return shock;
	}

	// the tricycle in the garage (9), which rolls 1.6 m north along its local z from 18.62 to the spot beside it; the
	// garage's door in its west wall, the kitchen's in its east wall; the spot in room 4 from where the garage's door is
	// seen east, and the tricycle that rolls at the player there along its local x from -43.84 to -50.1
	static ShockDreirad Dreirad(ShockDreirad shock)
	{
		shock.transform.position = new Vector3(52f, 0f, -16.12f);
		foreach (string path in new[] { "dreiradBase", "dreiradPos1" })
			Put(shock, path, new Vector3(27f, 0f, 2.5f));
		Put(shock, "refPos1", new Vector3(28f, 0f, 4.1f));
		Put(shock, "garagentuere", new Vector3(20.1f, 0f, 5f));
		Put(shock, "kuechenTuere", new Vector3(-0.1f, 0f, 8f));
		Put(shock, "dreiradPos2", new Vector3(8.16f, 0f, 15f));
		Put(shock, "refPos2", new Vector3(1f, 0f, 15f));
		return shock;
	}

	// the five fly groups, each in the room it appears in while the player is elsewhere
	static ShockCritters Critters(ShockCritters shock)
	{
		int[] rooms = { 17, 2, 6, 1, 3 };
		for (int i = 0; i < rooms.Length; i++)
			Put(shock, "flyGroups/flies_0" + i, RoomCentre(rooms[i]) + new Vector3(0f, 2f, 0f));
		return shock;
	}

	// the toy cubes in room 14, the room's door in its east wall
	static ShockToyCubes ToyCubes(ShockToyCubes shock)
	{
		Put(shock, "cubeGroups/cubes_00", RoomCentre(14) + new Vector3(-2f, 0f, -2f));
		Put(shock, "cubeGroups/cubes_01", RoomCentre(14) + new Vector3(2f, 0f, -2f));
		Put(shock, "door", RoomCentre(14) + new Vector3(4.9f, 0f, 0f));
		return shock;
	}

	// the dummies, one in room 5, one in room 8, each with the RoomID of its room
	static ShockKleiderpuppe Kleiderpuppe(ShockKleiderpuppe shock)
	{
		int[] rooms = { 5, 8 };
		for (int i = 0; i < rooms.Length; i++)
			Put(shock, "kleiderpuppen/puppe_0" + i, RoomCentre(rooms[i]) + new Vector3(3f, 0f, 3f)).AddComponent<RoomID>().roomID = rooms[i];
		return shock;
	}

	// the dog barking in the garden north of the dining room (2), the clown outside the room's window, the three objects
	// the player sees along the room's north wall, the middle one at the window
	static ShockSmallDog SmallDog(ShockSmallDog shock)
	{
		shock.windowEsszimmer = GameObject.Find("Fenster_Esszimmer").GetComponent<ObjectWindow>();
		Vector3 window = shock.windowEsszimmer.transform.position;
		Put(shock, "pos", window + new Vector3(0f, -1.2f, 5f));
		Put(shock, "clown", window + new Vector3(0f, -1.2f, 1.6f));
		Put(shock, "clown/Body", window + new Vector3(0f, -0.2f, 1.6f));
		for (int i = 0; i < 3; i++)
			Put(shock, "refObjects/ref" + i, window + new Vector3(4f * (i - 1), 0f, -0.1f));
		return shock;
	}

	// the balloons at the east side of the bedroom (15), behind a player who comes in, and in room 17
	static ShockLuftballons Luftballons(ShockLuftballons shock)
	{
		Vector3[] places = { RoomCentre(15) + new Vector3(4f, 1.2f, 1f), RoomCentre(15) + new Vector3(4f, 1.2f, -1f),
			RoomCentre(17) + new Vector3(-2f, 1.2f, -3f), RoomCentre(17) + new Vector3(2f, 1.2f, -3f) };
		for (int i = 0; i < places.Length; i++)
			Put(shock, "ballons/ballon_0" + i, places[i]);
		return shock;
	}

	// the busts, each set to the room it stands in: the one whose eyes turn in room 5, the one that turns in the dining
	// room (2), the one that rises from the floor of room 10 before a player close to it
	static ShockBuesten Buesten(ShockBuesten shock)
	{
		Build(shock.gameObject, "buestenAugen/bueste:augen buestenMove/bueste:anim+move buestenRise/bueste:renderer+anim+rise");
		ShockBuestenAugen augen = shock.GetComponentInChildren<ShockBuestenAugen>();
		augen.transform.position = RoomCentre(5) + new Vector3(2f, 1.2f, -1f);
		augen.roomID = 5;
		ShockBuestenMove move = shock.GetComponentInChildren<ShockBuestenMove>();
		move.transform.position = RoomCentre(2) + new Vector3(0f, 1.2f, -2.5f);
		move.roomID = 2;
		ShockBuestenRise rise = shock.GetComponentInChildren<ShockBuestenRise>();
		rise.transform.position = RoomCentre(10) + new Vector3(-3f, 0f, 0f);
		rise.roomID = 10;
		return shock;
	}

	// the toy train in room 12: the room's doors north, south and west, which open one after the other; the spots along
	// the room's middle where the player sets it off; the tunnel in the south-west corner the train comes out of, the
	// track parts that appear from there on and the path it rides along the spots to the player
	static ShockToyTrain ToyTrain(ShockToyTrain shock)
	{
		shock.transform.position = RoomCentre(12);
		string[] names = { "door1", "door2", "door3", "refPos1", "refPos2", "refPos3", "tunnel", "zug/lok", "zug/wagen1", "zug/wagen2",
			"partList/part_00", "partList/part_01", "path/pos_00", "path/pos_01" };
		Vector3[] places = { new Vector3(0f, 0f, 4.9f), new Vector3(0f, 0f, -4.9f), new Vector3(-4.9f, 0f, 2f), new Vector3(0f, 0f, 2.5f), Vector3.zero,
			new Vector3(0f, 0f, -2.5f), new Vector3(-4f, 0f, -3f), new Vector3(-4f, 0f, -3f), new Vector3(-4.4f, 0f, -3.3f), new Vector3(-4.8f, 0f, -3.6f),
			new Vector3(-2f, 0f, -3.5f), Vector3.zero, new Vector3(0f, 0f, -4f), new Vector3(0f, 0f, 4.5f) };
		for (int i = 0; i < names.Length; i++)
			Make(names[i], shock.transform).transform.localPosition = places[i];
		return shock;
	}

	// the answering machine in room 7, the spot before it where the husband's call holds the player, its door to room 8
	// (shut, the machine rings while the player is there), and the texts of the messages it replays (its samples i, 9 + i)
	static ShockAnrufbeantworter Anrufbeantworter(ShockAnrufbeantworter shock)
	{
		shock.transform.position = RoomCentre(7) + new Vector3(-2f, 0f, 3f);
		Make("anrufbeantworter", shock.transform).transform.localPosition = Vector3.up;
		Make("refPos", shock.transform).transform.localPosition = new Vector3(0f, 0f, -1.2f);
		Make("door", shock.transform).transform.position = RoomCentre(7) + new Vector3(2f, 0f, -4.9f);
		string[] samples = Enum.GetNames(typeof(VocalManager.VocalSample));
		shock.message1 = Array.FindAll(samples, n => n.StartsWith("ID_HUSBAND_0"));
		shock.message2 = Array.FindAll(samples, n => n.StartsWith("ID_HUSBAND_CALL_"));
		return shock;
	}

	// the clown digging in the garden behind the bedroom (15), from where he is seen; the clowns that walk along the garden
	// north and south of the house, each gone after its walk (kept inactive until the effect sends one)
	static ShockClown Clown(ShockClown shock)
	{
		shock.transform.position = RoomCentre(RoomInfo.Room.SCHLAFZIMMER) + new Vector3(0f, 0f, 10f);
		shock.clownWalks = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject clown = shock.clownWalks[i] = Make("clownWalks/clown_0" + i, shock.transform);
			clown.transform.position = new Vector3(-35f, 0f, i == 0 ? 27f : -23f);
			clown.AddComponent<Animation>();
			TrailerClownMove move = clown.AddComponent<TrailerClownMove>();
			move.moveX = 1f;
			move.moveTime = 30f;
			clown.SetActive(false);
		}
		return shock;
	}

	// the fireplace of chapters 19 and 20 in the hall behind the player's start, with the children ObjectKamin finds
	const string kamin = "feuerholz:highlight+box light:light fireParticles sound:audio kreisel spieluhr";

	public static void BuildChapters()
	{
		// the chapter wakes first: its ChapterDefines sets the effects' values before their Awake reads them
		GameObject controllerObject = new GameObject("ChapterController");
		GameObject shockEffects = new GameObject("ShockEffects");
		foreach (var effect in effects)
		{
			GameObject go = Make(effect.name, shockEffects.transform);
			MonoBehaviour script = effect.add(go);
			Build(go, effect.children);
			Inspect(script);
			if (script is ShockSenso senso)
			{
				// the toy in room 13, where its sounds are heard, and the places in the house it moves to when broken
				senso.sensoRoomList = new[] { 13, 12, 16, 2, 4, 5, 7, 8, 14, 15 };
				go.transform.position = new Vector3(-22f, 1f, 2f);
				for (int i = 1; i < 10; i++)
					go.transform.Find("sensoPos" + i).position = RoomCentre(senso.sensoRoomList[i]) + new Vector3(-3f, 1f, 0f);
				// its four buttons apart enough to be looked at one by one
				Vector3[] buttons = { new Vector3(-0.3f, 0f, 0f), new Vector3(0.3f, 0f, 0f), new Vector3(0f, 0.3f, 0f), new Vector3(0f, -0.3f, 0f) };
				string[] colours = { "blau", "rot", "gruen", "gelb" };
				for (int i = 0; i < 4; i++)
					go.transform.Find("senso/button_" + colours[i]).localPosition = buttons[i];
			}
		}
		// the phone in the hall, the hamster's cage in room 14
		shockEffects.transform.Find("EffectPhoneRing/phone").position = new Vector3(9f, 1f, 0f);
		shockEffects.transform.Find("EffectHamster").position = new Vector3(-22f, 1f, -3f);
		// the child cries in the kitchen, or outside in the garden
		Transform cry = shockEffects.transform.Find("EffectChildCry/insideList/pos");
		cry.position = RoomCentre(RoomInfo.Room.KUECHE) + Vector3.up;
		cry.GetComponent<RoomID>().roomID = RoomInfo.Room.KUECHE;
		shockEffects.transform.Find("EffectChildCry/outsideList/pos").position = RoomCentre(0) + Vector3.up;
		// the doors' places among the saved door states
		ObjectDoor[] doors = shockEffects.GetComponentsInChildren<ObjectDoor>();
		for (int i = 0; i < doors.Length; i++)
			doors[i].itemDoorID = i;

		controllerObject.AddComponent<ChapterController>().introductionTexts = new[] { "ID_INTRODUCTION_01", "ID_INTRODUCTION_02", "ID_INTRODUCTION_03", "ID_INTRODUCTION_04" };
		GameObject player = GameObject.Find("Player");
		for (int i = 0; i < 20; i++)
		{
			string number = (i + 1).ToString("00");
			GameObject chapter = Make("chapter_" + number, controllerObject.transform);
			ChapterDefines defines = AddChapter(chapter, i + 1);
			Inspect(defines);
			defines.chapterTrackList = new[] { (MusicManager.SoundTrackName)(i % 10), MusicManager.SoundTrackName.TRACK_AMBIENCE_01 + i % 12 };

			// the level-end note: read, it ends the chapter; chapters with their own script show it when a scare asks for it
			// (notizToFind), plain ones and 19, 20 when the player is in its room (room 1, where the player starts)
			GameObject note = Make("note_" + number, chapter.transform);
			Build(note, ":renderer+box+highlight");
			note.transform.position = player.transform.position + player.transform.forward + Vector3.up * 1.5f;
			ObjectLetter letter = note.AddComponent<ObjectLetter>();
			letter.chapterToAppear = (ObjectLetter.FirstAppearanceInChapter)i;
			letter.enabledChapterEndAfterReading = true;
			letter.autoReadText = true;
			letter.hasHeadline = true;
			letter.headlineText = "ID_NOTIZ_" + number + "_1";
			letter.textIDs = Array.FindAll(Enum.GetNames(typeof(VocalManager.VocalSample)), n => n.StartsWith("ID_NOTIZ_" + number + "_"));
			if (defines.GetType() == typeof(ChapterDefines) || i >= 18)
			{
				letter.appearWhenPlayerIsInRoom = true;
				letter.roomID = 1;
			}
			else
				defines.notizToFind = new[] { note };
			// chapters 19 and 20 end in the fire instead: their note shows what is to be burnt there
			if (i >= 18)
			{
				letter.enabledChapterEndAfterReading = false;
				letter.activeObjectAfterReading = true;
				letter.objectToActivate = GameObject.Find(i == 18 ? "Kreisel" : "Spieluhr");
			}
		}
	}

	static ChapterDefines AddChapter(GameObject chapter, int number)
	{
		switch (number)
		{
			case 7: return chapter.AddComponent<Chapter07>();
			case 8: return chapter.AddComponent<Chapter08>();
			case 9: return chapter.AddComponent<Chapter09>();
			case 10:
				Chapter10 chapter10 = chapter.AddComponent<Chapter10>();
				chapter10.atariGame = UnityEngine.Object.FindObjectsOfType<Atari2600Game01Nightfall>().FirstOrDefault();
				return chapter10;
			case 11: return chapter.AddComponent<Chapter11>();
			case 12: return chapter.AddComponent<Chapter12>();
			case 13: return chapter.AddComponent<Chapter13>();
			case 14: return chapter.AddComponent<Chapter14>();
			case 15: return chapter.AddComponent<Chapter15>();
			case 16: return chapter.AddComponent<Chapter16>();
			case 17: return chapter.AddComponent<Chapter17>();
			case 18: return chapter.AddComponent<Chapter18>();
			case 19:
				Chapter19 chapter19 = chapter.AddComponent<Chapter19>();
				chapter19.objectKamin = Kamin();
				return chapter19;
			case 20:
				Chapter20 chapter20 = chapter.AddComponent<Chapter20>();
				chapter20.objectKamin = Kamin();
				return chapter20;
			default: return chapter.AddComponent<ChapterDefines>();
		}
	}

	static ObjectKamin Kamin()
	{
		GameObject go = GameObject.Find("Kamin");
		if (go != null)
			return go.GetComponent<ObjectKamin>();
		go = new GameObject("Kamin");
		go.transform.position = new Vector3(3f, 0.8f, -1.2f);
		ObjectKamin objectKamin = go.AddComponent<ObjectKamin>();
		Build(go, kamin);
		Inspect(objectKamin);
		return objectKamin;
	}

	// makes "path:part+part" children below go (an empty path: the parts go on go itself)
	static void Build(GameObject go, string children)
	{
		foreach (string child in children.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pathAndParts = child.Split(':');
			GameObject target = pathAndParts[0].Length > 0 ? Make(pathAndParts[0], go.transform) : go;
			if (pathAndParts.Length > 1)
				foreach (string part in pathAndParts[1].Split('+'))
					parts[part](target);
		}
	}

	// what the inspector gives a script: public arrays are never null, and a field named like a child holds that child
	// (an array: that child's children)
	static void Inspect(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			Transform named = script.transform.Find(field.Name) ?? Array.Find(script.GetComponentsInChildren<Transform>(), t => t.name == field.Name);
			if (type.IsArray && named != null)
			{
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, named.childCount);
				int i = 0;
				foreach (Transform t in named)
					array.SetValue(element == typeof(GameObject) ? t.gameObject : (object)Array.Find(t.GetComponentsInChildren<Component>(), element.IsInstanceOfType), i++);
				field.SetValue(script, array);
			}
			else if (type.IsArray && field.GetValue(script) == null)
				field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
			else if (named != null && type == typeof(GameObject))
				field.SetValue(script, named.gameObject);
			else if (named != null && typeof(Component).IsAssignableFrom(type))
				field.SetValue(script, Array.Find(named.GetComponentsInChildren<Component>(), type.IsInstanceOfType));
		}
	}
}
