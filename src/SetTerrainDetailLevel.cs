/*
 * Applies the object-detail setting to this terrain's detail density and draw distance, and
 * reapplies it when the setting changes. lastTimeDetailLevel records what was last applied (2 for
 * high, 1 for medium, 0 for low). Update compares it with Settings.objectDetail every frame and
 * only calls setDetailLevel when they differ.
 */
using UnityEngine;

public class SetTerrainDetailLevel : MonoBehaviour
{
	private Terrain terrain;
	private int lastTimeDetailLevel;

	private void Start ()
	{
		terrain = this.gameObject.GetComponent<Terrain>();
		setDetailLevel();
	}


	// Set the detail setting
	private void setDetailLevel()
	{	
		if (Settings.objectDetail == ObjectDetail.High)
		{
            terrain.detailObjectDensity = 1.0f;
            terrain.detailObjectDistance = 120.0f;
			lastTimeDetailLevel = 2;
		}
		else if (Settings.objectDetail == ObjectDetail.Medium)
		{
            terrain.detailObjectDensity = 0.75f;
            terrain.detailObjectDistance = 75.0f;
			lastTimeDetailLevel = 1;
		}
		else
		{
            // Any setting other than High or Medium falls through to the low values.
            terrain.detailObjectDensity = 0.50f;
            terrain.detailObjectDistance = 50.0f;
			lastTimeDetailLevel = 0;
		}
	}


	private void Update()
	{
		if (lastTimeDetailLevel == 2 && Settings.objectDetail != ObjectDetail.High)
		{
			setDetailLevel();
		}
		else if (lastTimeDetailLevel == 1 && Settings.objectDetail != ObjectDetail.Medium)
		{
			setDetailLevel();
		}
		else if (	lastTimeDetailLevel == 0 &&
					Settings.objectDetail != ObjectDetail.Low)
		{
			setDetailLevel();
		}
	}
}
