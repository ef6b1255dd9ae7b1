using UnityEngine;

public class ItemID : MonoBehaviour
{
	public MainGame.Chapter appearInChapter;
	
	// Item will be destroyed if Chapter < then enum
	
	public int itemID = -1;
	
	// Use this for initialization
	void Start()
	{
		// Missing assignment: no exception, just the editor log
		if (itemID == -1)
		{
			// Returning skips both checks below, so the object stays in every chapter.
			Debug.LogError("Missing itemID: " + gameObject.name);
			return;
		}
		
		// Item already collected
		if (GameGlobals.itemCollected[itemID] == true)
		{
			// Destroy takes effect at the end of the frame, so the chapter check below still runs.
			Destroy(gameObject);
		}
		
		if (GameGlobals.chapterIndex < (int) appearInChapter)
		{
			Destroy(gameObject);
		}
	}
}
