/*
 * Holds one score row and rewrites its Text every frame as index, username and score; for example
 * 2, "ace" and 150 give "2: ace: 150".
 */
using UnityEngine;
using TankIO;
public class scoreInfo : MonoBehaviour {

    public int id;
    public int score;
    public string username;
    public int index = 0;

	// Use this for initialization
	void Start ()
    {
  
    }
    public void ReloadScore()
    {
   
    }

    // Update is called once per frame
    void Update ()
    {

        
        GetComponent<UnityEngine.UI.Text>().text = index + ": " + username + ": " + score;
    }
}
