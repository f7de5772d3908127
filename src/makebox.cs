using UnityEngine;

public class makebox : MonoBehaviour
{
		public Transform cube;
		// Use this for initialization
		void Start ()
		{

				// Builds a 5 by 5 grid of copies of cube at integer positions from (0,0) to (4,4)
				// on z = 0.
				for (int y=0;y<5;y++) {
						for (int x=0;x<5;x++) {
								Instantiate (cube, new Vector3 (x, y, 0.0f), Quaternion.identity);

						}
		
				}
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

}
