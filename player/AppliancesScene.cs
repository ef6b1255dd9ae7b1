// The main scene: the house's appliances, lamps and switches, candles and clocks, each in its room.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void BuildAppliances()
	{
		// in the kitchen (3), beyond the fridge: the coffee machine and the toaster
		Place("Kaffeemaschine", new Vector3(-7.5f, 1f, 3f), ":highlight+box").AddComponent<ObjectKaffeemaschine>();
		Place("Toaster", new Vector3(-7.5f, 1f, 5.5f), ":highlight+box").AddComponent<ObjectToaster>();
		BuildEggs();

		// the hall's ceiling lamp and the switch on the wall beside it
		GameObject lamp = Place("Deckenlampe", new Vector3(6f, 2.6f, -6f), "lightsource:light lampe");
		ObjectElectricalLight light = lamp.AddComponent<ObjectElectricalLight>();
		light.itemElectricLightID = 0;
		light.lightIntensity = 0.6f;
		light.lampOff = Resources.Load<GameObject>("lamp_off");
		light.lampOn = Resources.Load<GameObject>("lamp_on");
		light.lampDestroyed = Resources.Load<GameObject>("lamp_destroyed");
		Inspect(light);
		light.windows = Kamin().windows;	// the hall's, which also blow the fireplace
		Place("Lichtschalter", new Vector3(6f, 1.4f, -4f), ":highlight").AddComponent<ObjectLightswitch>().lampen = new[] { lamp };

		// a candle holder in the hall
		CandleHolder("Kerzenhalter", new Vector3(3f, 1f, -6f), 0);

		// the alarm clock blinking in the bedroom (15), the wall clock ticking in room 4, north of the hall
		GameObject wecker = Place("Wecker", RoomCentre(RoomInfo.Room.SCHLAFZIMMER) + new Vector3(2f, 0.8f, 3f), "light:light");
		wecker.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		wecker.AddComponent<ObjectWecker>();
		Place("Wanduhr", RoomCentre(4) + new Vector3(0f, 2f, 4.5f), "minutenzeiger stundenzeiger").AddComponent<Wanduhr>().roomID = 4;

		// the developers' prank by the C64: T opens the tray of CD drive F, C closes it
		Place("DriveEject", new Vector3(9.5f, 1f, 8f), "").AddComponent<DriveEject>();
	}

	// an object of the house at its place, with its children ("path:part+part")
	static GameObject Place(string name, Vector3 position, string children)
	{
		GameObject go = Make(name);
		go.transform.position = position;
		Build(go, children);
		return go;
	}

	// a candle holder with its candle's place and light, and the candle's stages lit and out (kerzeAnStufe1 ..
	// kerzeAusStufe5), each a prefab of that name
	static ObjectCandleHolder CandleHolder(string name, Vector3 position, int itemCandleID)
	{
		ObjectCandleHolder candle = Place(name, position, ":highlight kerzenPos light:light").AddComponent<ObjectCandleHolder>();
		candle.itemCandleID = itemCandleID;
		foreach (FieldInfo stage in typeof(ObjectCandleHolder).GetFields())
			if (stage.FieldType == typeof(GameObject))
				stage.SetValue(candle, Resources.Load<GameObject>(stage.Name));
		return candle;
	}

	// the six eggs lying in the kitchen, 2 m apart or more, and the microwave's prefab of each (the egg put in, which
	// can be taken out again)
	static void BuildEggs()
	{
		ObjectMikrowelle microwave = GameObject.Find("Mikrowelle").GetComponent<ObjectMikrowelle>();
		microwave.itemEgg = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			Egg.EggType type = (Egg.EggType)i;
			DeviceItem<Egg>(Place("Egg" + type, new Vector3(-8f + 2f * (i % 3), 1f, i < 3 ? -6.5f : -8.5f), ""), 60 + i).eggtype = type;
			microwave.itemEgg[i] = Resources.Load<GameObject>("item_egg_0" + (i + 1));
			DeviceItem<Egg>(microwave.itemEgg[i], 60 + i).eggtype = type;
		}
	}
}
