// The main scene: the things lying in the house to take or use, each in its room.
using UnityEngine;

public static partial class Scenes
{
	static void BuildItems()
	{
		// to take: the key that opens the locked door, a photo, candles, the axe and the pliers in the garage (9), a can, a
		// beer and the pizza at the fridge in the kitchen, the rag (from chapter 17 on)
		Item<ObjectKey>("Schluessel", new Vector3(5f, 1f, 15f), 70).keyID = 1;
		Item<ObjectFoto>("Foto", new Vector3(-25f, 1f, 15f), 40);
		Item<ObjectCandles>("Kerzen", new Vector3(15f, 1f, 5f), 41);
		Item<ObjectAxe>("Axt", new Vector3(25f, 1f, 5f), 42);
		Item<ObjectZange>("Zange", new Vector3(22f, 1f, 8.5f), 55);
		Item<ObjectCan>("Dose", new Vector3(-6.5f, 1f, -2.5f), 43);
		Item<ObjectCan>("Bierdose", new Vector3(-5.5f, 1f, -1f), 44).isBeer = true;
		Item<ObjectPizza>("Pizza", new Vector3(-5f, 1f, 2.5f), 56);
		Item<ObjectLappen>("Lappen", new Vector3(-3f, 1f, -1f), 45).GetComponent<ItemID>().appearInChapter = MainGame.Chapter.chapter_17;

		// to use: they only sound (the bathroom's in the bathroom, where their sounds belong); the vibrator gets the wife's
		// lines
		Usable<ObjectKlavier>("Klavier", new Vector3(18f, 1f, 8f));
		Usable<ObjectGitarre>("Gitarre", new Vector3(15f, 1f, -5f));
		Usable<ObjectGummiente>("Gummiente", new Vector3(-15f, 1f, -2f));
		Usable<ObjectSeifenspender>("Seifenspender", new Vector3(-12f, 1.2f, -6f)).roomID = RoomInfo.Room.BADEZIMMER;
		Usable<ObjectSpraydose>("Spraydose", new Vector3(-17f, 1f, -8f)).roomID = RoomInfo.Room.BADEZIMMER;
		Usable<ObjectVibrator>("Vibrator", new Vector3(-21f, 1f, 12f));

		// a rocket in the garden (room 0, where its sounds belong), lit with a match; its burst: the flare that lights up and
		// bangs, and the coloured balls and rings
		ObjectFeuerwerk rocket = Item<ObjectFeuerwerk>("Feuerwerk", new Vector3(5f, 0.5f, 24f), 46);
		Make("particlesStart", rocket.transform).SetActive(false);
		rocket.explosionLight = Resources.Load<GameObject>("fireworkExplosionFlare");
		Build(rocket.explosionLight, ":renderer light:light");
		rocket.explosionLight.AddComponent<FireworkExplosionFlare>();
		rocket.feuerwehrBallBlue = Resources.Load<GameObject>("feuerwehrBallBlue");
		rocket.feuerwehrBallRed = Resources.Load<GameObject>("feuerwehrBallRed");
		rocket.feuerwehrBallGreen = Resources.Load<GameObject>("feuerwehrBallGreen");
		rocket.feuerwehrRingBlue = Resources.Load<GameObject>("feuerwehrRingBlue");
		rocket.feuerwehrRingRed = Resources.Load<GameObject>("feuerwehrRingRed");
		rocket.feuerwehrRingGreen = Resources.Load<GameObject>("feuerwehrRingGreen");
	}

	// a thing its script takes when used, saved as collected under its item id
	static T Item<T>(string name, Vector3 position, int itemID) where T : MonoBehaviour
	{
		GameObject item = BuildPickup(name, position, itemID);
		item.AddComponent<BoxCollider>();
		return item.AddComponent<T>();
	}

	// a thing to use, its collider off while it is busy
	static T Usable<T>(string name, Vector3 position) where T : MonoBehaviour
	{
		GameObject thing = Place(name, position, ":renderer+highlight+box");
		return thing.AddComponent<T>();
	}
}
