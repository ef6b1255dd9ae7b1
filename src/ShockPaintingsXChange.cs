/*
 * Swaps between two prepared variants of each child group while the player is not looking. Start
 * collects each child's "var1" and "var2" objects, showing var1 and hiding var2. Update counts
 * down a random delay, then picks one random group and flips both of its variants, but only if
 * that group sits behind the player, so the change is not seen happening. When the chosen group is
 * in view, the next attempt comes sooner instead of waiting a full interval.
 */
using UnityEngine;

public class ShockPaintingsXChange : MonoBehaviour
{
    public float delay;
    public int numGroups;
    GameObject[] groupVar1;
    GameObject[] groupVar2;
    public float minDelay = 20.0f;
    public float maxDelay = 60;

    void Start()
    {
        this.delay = Random.Range(this.minDelay, this.maxDelay);

        this.numGroups = this.transform.childCount;

        this.groupVar1 = new GameObject[this.numGroups];
        this.groupVar2 = new GameObject[this.numGroups];

        int cnt = 0;
        foreach (Transform child in this.transform)
        {

            this.groupVar1[cnt] = child.Find("var1").gameObject;
            this.groupVar2[cnt] = child.Find("var2").gameObject;

            this.groupVar1[cnt].SetActive(true);
            this.groupVar2[cnt].SetActive(false);

            cnt++;
        }
    }

    void Update()
    {
        this.delay -= Time.deltaTime;
        if (this.delay < 0.0f)
        {
            int nextIndex = Random.Range(0, this.numGroups);

            if (GameGlobals.whereIsObjectToPlayer.isPositionBehindPlayer(this.groupVar1[nextIndex].transform.position) == true)
            {
                // Both objects are toggled together, and Start left them in opposite states, so
                // exactly one variant of the group stays visible after each flip.
                this.groupVar1[nextIndex].SetActive(!this.groupVar1[nextIndex].activeInHierarchy);
                this.groupVar2[nextIndex].SetActive(!this.groupVar2[nextIndex].activeInHierarchy);

                this.delay = Random.Range(this.minDelay, this.maxDelay);
            }
            else
            {
                // A retry uses a third of the range: with the defaults 20 and 60, the next attempt
                // comes after 6.67 to 20 seconds.
                this.delay = Random.Range(this.minDelay/3.0f, this.maxDelay/3.0f);
            }

            
        }

    }
}
