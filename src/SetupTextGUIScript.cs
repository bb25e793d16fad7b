using UnityEngine;

public class SetupTextGUIScript : MonoBehaviour {

    GameLogicScript gLS;

	// Use this for initialization
	void Start () {
        gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
	}
	
	// Update is called once per frame
	void Update () {


        if (gLS.GameState == "ShowingSetup")
        {
            GetComponent<GUIText>().enabled = true;
        }
        else
        {

            GetComponent<GUIText>().enabled = false;
        }
	}
}
