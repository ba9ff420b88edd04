using UnityEngine;

//Data collision and collison effect for Boss
[System.Serializable]
public class MoleMovement : MonoBehaviour {

	public int hit = 0;
	public int rotationRemaining = 360;
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// hit is cleared only when rotationRemaining reaches zero or below.
		if(rotationRemaining <= 0)
			hit = 0;
	}
}
