using UnityEngine;

public class TextureOffsetAnimatorBump : MonoBehaviour {


    public bool rotateToCam;            // Ob der Explosion Transform dazu zwingen soll, immer gerade auf die Kamera auszurichten. Ging nur mit der Cam.io Script richtig gut. Kann sonst im Zweifel falsch aussehen. Dh die Explosion ist dann wg der Schrägstellung höher als sie eigentlich sein sollte.
    public bool lookAtCam;              // Ob der Explosion Transform dazu zwingen soll, immer genau auf die Kamera auszurichten
    public float speed;			        // Abspielgeschwindigkeit. Formel für Berechung der FPS ist:  Sprites count (XFrames * YFrames) / (desired animation length in seconds) * speed
    public int startFrame;              // Der Frame, bei dem die Animation beginnen soll
    public bool loop = true;            // Ob Loop aktiv ist
    public int totalFrames = 16;		// Anzahl der Einzelbilder
    public int xFrames = 4;		        // Einzelbilder auf der X Achse
    public int yFrames = 4;             // Einzelbilder auf der Y Achse
    public float xFrameSize = 1.0f;		// Bestimmt die Größe eines Einzelbildes auf der X Achse
    public float yFrameSize = 1.0f;		// Bestimmt die Größe eines Einzelbildes auf der Y Achse


	private Vector2[] pos;		        // Array mit Offsets für jedes Einzelbild
	private float frameTime;	        // frameIndex wird addiert mit deltaTime*speed
    private float xoffset;              // Wird verwendet zur Variation der Größe der Einzelbilder
    private float yoffset;              // Wird verwendet zur Variation der Größe der Einzelbilder





    void Start () {
        
        frameTime = startFrame;                             // Frame auf Startframe setzen

        // Variation der Größen der Einzelbilder
        if(xFrameSize > 1.0f) {
            xFrameSize = 1.0f;
        }
        if (yFrameSize > 1.0f) {
            yFrameSize = 1.0f;
        }
        // Holds xFrames*yFrames offsets, so totalFrames must not exceed that count.
        pos = new Vector2[xFrames*yFrames];                 // Positionen / Offsets in Array berechnen
        // This centres a smaller tile in its cell, e.g. 4 frames and size 0.5 give xoffset 0.0625.
        xoffset = (1.0f / xFrames * (1.0f - 1.0f * xFrameSize) / 2);
        yoffset = (1.0f / yFrames * (1.0f - 1.0f * yFrameSize) / 2);
        // The main texture and _BumpMap get the same scale, and later the same offset, so the
        // normal map stays aligned with the colour frame. Only material 0 is used.
        GetComponent<Renderer>().materials[0].mainTextureScale = new Vector2((1.0f / xFrames) * xFrameSize, (1.0f / yFrames) * yFrameSize);
        GetComponent<Renderer>().materials[0].SetTextureScale("_BumpMap", new Vector2((1.0f / xFrames) * xFrameSize, (1.0f / yFrames) * yFrameSize));

        for (int y = 0; y < yFrames; y++) {
		    for(int x = 0; x < xFrames; x++) {
                float offsetX = (1.0f / xFrames) * x + xoffset;
                // The first row maps to the top of the sheet, since V runs upward.
                float offsetY = 1.0f - (1.0f / yFrames) - (1.0f / yFrames) * y + yoffset;
                pos[y * xFrames + x] = new Vector2(offsetX, offsetY);
		    }
	    }
    }


	void Update () {    
		frameTime += Time.deltaTime * speed; 				// frameTime zählt bis auf totalFrames hoch (gemäß speed) und springt dann erst wieder auf 0

        if (loop) {                                         // loop ist aktiv. --> Animation immer wieder von vorne.
            // Abs keeps a negative speed from indexing below zero, and the modulo loops the
            // frames.
            GetComponent<Renderer>().materials[0].mainTextureOffset = pos[(int)Mathf.Abs(frameTime) % totalFrames];
            GetComponent<Renderer>().materials[0].SetTextureOffset("_BumpMap", pos[(int)Mathf.Abs(frameTime) % totalFrames]);
        } else {
            // Past the last frame without loop, the GameObject is destroyed.
            if (frameTime >= totalFrames) {                 // Animation hat ihr Ende erreicht --> Animation ohne Loop
                Destroy(this.gameObject);                   // Objekt zerstören
                return;
            } else {
                GetComponent<Renderer>().materials[0].mainTextureOffset = pos[(int)Mathf.Abs(frameTime)];
                GetComponent<Renderer>().materials[0].SetTextureOffset("_BumpMap", pos[(int)Mathf.Abs(frameTime)]);
            }
        }
      
        // rotateToCam takes precedence and keeps the object upright, copying only yaw.
        if (rotateToCam) {
            transform.eulerAngles = new Vector3(0, GameGlobals.mainCameraTransform.eulerAngles.y, 0);
        } else if (lookAtCam) {
            transform.LookAt(GameGlobals.mainCameraTransform);
        }
    }
}
