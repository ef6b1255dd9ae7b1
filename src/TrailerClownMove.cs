using UnityEngine;

public class TrailerClownMove : MonoBehaviour {

    private float posX;
    private float posY;
    private float posZ;

    private float OposX;
    private float OposY;
    private float OposZ;

    public float moveX;                  // Bewegung entlang der X Achse pro Sekunde
    public float moveZ;                  // Bewegung entlang der Z Achse pro Sekunde

    public float moveTime;               // Die Zeit, nachdem das Vehikel wieder deaktiviert wird
    private float time;                  // Countdown bis das Vehikel deaktiviert wird
    public float animSpeed = 0.5f;       // Animationsgeschwindigkeit


	void Start () {
       
        posX = transform.position.x;
        posY = transform.position.y;
        posZ = transform.position.z;

        OposX = posX;
        OposY = posY;
        OposZ = posZ;

        time = moveTime;

        // The Animation component must contain a clip with this exact name.
        GetComponent<Animation>()["mixamo.com"].speed = animSpeed;

    }
	


	void Update () {
        // Position is driven from its own stored floats with y held fixed, so other movement of
        // the transform is overwritten every frame.
        posX = posX + Time.deltaTime * moveX;
        posZ = posZ + Time.deltaTime * moveZ;

        transform.position = new Vector3(posX, posY, posZ);

        time -= Time.deltaTime;
        // The object is deactivated, not destroyed, and Start does not run again on reactivation,
        // so time is not reset.
        if (time < 0) {
            this.gameObject.SetActive(false);
        }
    }
}
