/*
 * Cycles a list of credit texts two at a time through two labels. Each pair waits one second,
 * fades in at 0.7 alpha per second, holds for three seconds and fades out; then the next pair is
 * loaded, wrapping to the start after the last.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour {
	
	public string[] creditsTexts;
	private int textID;
	private int mode;
	private float alpha;
	private float delay;
	
	private	UILabel line1;
	private UILabel line2;
	
	void Start () {
		this.textID = 0;
		this.alpha = 0.0f;
		this.mode = 0;
		this.delay = 0.0f;
		this.line1 = transform.Find ("UI Camera/anchorCredits/line1").gameObject.GetComponent<UILabel>();
		this.line2 = transform.Find ("UI Camera/anchorCredits/line2").gameObject.GetComponent<UILabel>();
		this.line1.color = new Color (1.0f, 1.0f, 1.0f, this.alpha);
		this.line2.color = new Color (1.0f, 1.0f, 1.0f, this.alpha);
	}
	
	void Update () {
		if (this.mode == 0) {
			// text auswählen
			this.line1.text = creditsTexts[this.textID];
			// With an odd count the last pair shows one line and an empty second line. For
			// example, five texts give pairs 0/1, 2/3 and 4/empty, and then textID 6 wraps to 0.
			this.line2.text = this.textID+1 < this.creditsTexts.Length ? creditsTexts[this.textID+1] : "";
			this.textID += 2;
			if (this.textID >= this.creditsTexts.Length)
				this.textID = 0;
			this.delay = 1;
			this.mode = 1;
		} else if (this.mode == 1) {
			this.delay -= Time.deltaTime;
			if (this.delay < 0) {
				this.mode = 2;
				this.alpha = 0.0f;
			}
		} else if (this.mode == 2) {
			// Fade-in
			this.alpha += Time.deltaTime*0.7f;
			if (this.alpha >= 1.0f) {
				this.alpha = 1.0f;
				this.mode = 3;
				this.delay = 3;
			}
			this.line1.color = new Color (0.3f, 0.3f, 0.3f, this.alpha);
			this.line2.color = new Color (0.3f, 0.3f, 0.3f, this.alpha);
		} else if (this.mode == 3) {
			this.delay -= Time.deltaTime;
			if (this.delay < 0)
				this.mode = 4;
		} else if (this.mode == 4) {
			this.alpha -= Time.deltaTime*0.7f;
			if (this.alpha <= 0.0f) {
				this.alpha = 0.0f;
				this.mode = 0;
				this.delay = 2;
			}
			this.line1.color = new Color (0.3f, 0.3f, 0.3f, this.alpha);
			this.line2.color = new Color (0.3f, 0.3f, 0.3f, this.alpha);
		}
		
	}
	
}
