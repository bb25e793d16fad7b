/*
 * Puts one of thirteen tip materials, chosen at random, on the TipBox renderer. It does this on
 * the first Update that finds the shared static changedTip flag false, then sets the flag. Because
 * the flag is static and public, one pick is made per reset of the flag across all instances and
 * scene loads, not one per object.
 */
using UnityEngine;

public class MainMenuTips : MonoBehaviour
{


    public GameObject TipBox;
    public Material Tip1;
    public Material Tip2;
    public Material Tip3;
    public Material Tip4;
    public Material Tip5;
    public Material Tip6;
    public Material Tip7;
    public Material Tip8;
    public Material Tip9;
    public Material Tip10;
    public Material Tip11;
    public Material Tip12;
    public Material Tip13;

    /// <summary>
    /// Shared by every instance and kept across scene loads. Setting it back to false makes the
    /// next Update pick a new tip.
    /// </summary>
    public static bool changedTip = false;

    void Start()
    {

    }

    void Update()
    {
        if (changedTip == false)
        {
            // With integer arguments Random.Range excludes the upper bound, so this draws 1
            // through 13 with equal chance, one value per Tip material.
            int random = Random.Range(1, 14);
            if (random == 1)
            {
                TipBox.GetComponent<Renderer>().material = Tip1;
            }
            if (random == 2)
            {
                TipBox.GetComponent<Renderer>().material = Tip2;
            }
            if (random == 3)
            {
                TipBox.GetComponent<Renderer>().material = Tip3;
            }
            if (random == 4)
            {
                TipBox.GetComponent<Renderer>().material = Tip4;
            }
            if (random == 5)
            {
                TipBox.GetComponent<Renderer>().material = Tip5;
            }
            if (random == 6)
            {
                TipBox.GetComponent<Renderer>().material = Tip6;
            }
            if (random == 7)
            {
                TipBox.GetComponent<Renderer>().material = Tip7;
            }
            if (random == 8)
            {
                TipBox.GetComponent<Renderer>().material = Tip8;
            }
            if (random == 9)
            {
                TipBox.GetComponent<Renderer>().material = Tip9;
            }
            if (random == 10)
            {
                TipBox.GetComponent<Renderer>().material = Tip10;
            }
            if (random == 11)
            {
                TipBox.GetComponent<Renderer>().material = Tip11;
            }
            if (random == 12)
            {
                TipBox.GetComponent<Renderer>().material = Tip12;
            }
            if (random == 13)
            {
                TipBox.GetComponent<Renderer>().material = Tip13;
            }
            if (random == 14)
            {
                Debug.Log("oh shit it went to 14");
            }
            changedTip = true;
        }
    }
}
