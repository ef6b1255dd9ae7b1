/*
 * In Awake, places up to MAX_TREES random prefab instances under a new "Trees" object and then
 * removes itself. It samples random points across the map range and keeps a point only if the mask
 * pixel there is fully opaque and the point is at least minDistance from every tree placed so far.
 * Each tree gets a random prefab, scale, yaw and a terrain height. Placement stops early after
 * 100000 failures in a row.
 */
using UnityEngine;

public class TreeCreator : MonoBehaviour {

    private float XRANGE;
    private float ZRANGE;
    private int plant_position_map_width;
    private int plant_position_map_height;
    private GameObject treeGroup;

    public bool creatorActive = true;
    public Texture2D plant_position_map;
    public GameObject[] treePrefabs;
    public Terrain terrain;
    public float MAP_X_LEFT = -500f;
    public float MAP_X_RIGHT = 500f;
    public float MAP_Z_TOP = 500f;
    public float MAP_Z_BOTTOM = -500f;
    public int MAX_TREES = 100;
    public float trees_scale_min = 1.0f;
    public float trees_scale_max = 2.0f;
    public float minDistance = 0.5f;
    public Vector2[] positions;

    // Use this for initialization
    void Awake () {

        if (!creatorActive) {
            return;
        }

        // Width and depth of the map range. With the defaults, 500 + 500 gives 1000 for each.
        XRANGE = -MAP_X_LEFT + MAP_X_RIGHT;
        ZRANGE = MAP_Z_TOP + -MAP_Z_BOTTOM;
        plant_position_map_width = plant_position_map.width;
        plant_position_map_height = plant_position_map.height;
        // Sized to MAX_TREES, which the loop never exceeds, so every accepted point fits.
        positions = new Vector2[MAX_TREES];

        treeGroup = new GameObject();
        treeGroup.name = "Trees";
        treeGroup.transform.parent = null;
        treeGroup.transform.localPosition = Vector3.zero;
        treeGroup.transform.localEulerAngles = Vector3.zero;

        int placedCount = 0;
        float randomSize;
        int maxTries = 0;
        int curTries = 0;

        while (placedCount < MAX_TREES) {
            float randomX = Random.value * XRANGE;
            float randomZ = Random.value * ZRANGE;

            // Maps the random offset to a pixel. For example, 250 of 1000 on a 512-wide mask gives
            // pixel 128.
            int pixelX = (int)(randomX / XRANGE * plant_position_map_width);
            int pixelZ = (int)(randomZ / ZRANGE * plant_position_map_height);

            // Reads the mirrored pixel, so pixel 128 on a 512-wide mask reads column 384. Only
            // alpha exactly 1 accepts the point.
            if (plant_position_map.GetPixel(plant_position_map_width - pixelX, plant_position_map_height - pixelZ).a == 1) {
                // With the defaults, randomX 250 gives 250 + 500 - 1000 = -250, and randomZ 250
                // gives zPos -250.
                float xPos = randomX - MAP_X_LEFT - XRANGE;
                float zPos = randomZ + MAP_Z_BOTTOM;

                bool minDistanceOK = true;
                if (placedCount > 0) {
                    for (int i = 0; i < placedCount && minDistanceOK; i++) {
                        // Linear scan over the trees placed so far. It stops at the first tree
                        // that is too close.
                        if (Vector2.Distance(new Vector2(xPos, zPos), positions[i]) < minDistance) {
                            minDistanceOK = false;
                        }
                    }
                }

                if (minDistanceOK) {
                    positions[placedCount] = new Vector2(xPos, zPos);
                    // The int overload excludes the upper bound, so any index from 0 to Length-1
                    // can be chosen.
                    int selectedTree = Random.Range(0, treePrefabs.Length);

                    GameObject placedObject = Instantiate(treePrefabs[selectedTree]);
                    placedObject.transform.parent = treeGroup.transform;
                    // Uniform scale is a random factor times the prefab's x scale. For example,
                    // 1.5 on a prefab of scale 2 gives 3.
                    randomSize = Random.Range(trees_scale_min, trees_scale_max) * treePrefabs[selectedTree].transform.localScale.x;
                    placedObject.transform.localScale = new Vector3(randomSize, randomSize, randomSize);

                    placedObject.name = treePrefabs[selectedTree].gameObject.name;

                    // Height is read at the same fractions used for the mask, sunk 0.2 below the
                    // surface and then shifted by the terrain's world y.
                    float yPos = terrain.terrainData.GetInterpolatedHeight(randomX / XRANGE, randomZ / ZRANGE) -0.2f;
                    yPos = yPos + terrain.transform.position.y;

                    // treeGroup has no parent and sits at the origin with no rotation, so this
                    // local position equals the world position.
                    placedObject.transform.localPosition = new Vector3(xPos, yPos, zPos);
                    placedObject.transform.localEulerAngles = new Vector3(0, Random.Range(0, 360f), 0);

                    // maxTries keeps the longest run of misses before any success and is logged at
                    // the end.
                    if (curTries > maxTries) {
                        maxTries = curTries;
                    }

                    curTries = 0;
                    placedCount++;
                } else {
                    curTries++;
                }
            } else {
                curTries++;
            }
            // curTries counts consecutive misses and resets on each placement, so the loop ends
            // with fewer trees only after 100000 misses in a row.
            if (curTries > 100000f) {
                Debug.LogError("Could only create: " + placedCount + " number of objects");
                break;
            }
        }

        Debug.Log("maxTries: " +maxTries);

        // Destroys only this component, not its GameObject, so the placement never runs again.
        Destroy(gameObject.GetComponent<TreeCreator>());
    }
}
