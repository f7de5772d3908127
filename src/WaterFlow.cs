using UnityEngine;

public class WaterFlow : MonoBehaviour 
{
    [SerializeField]
	float lifetimeMax;

    float lifetime;

	// Use this for initialization
	void Start () 
	{
        lifetime = 0;
    }
	
	// Update is called once per frame
	void Update () 
	{
        lifetime = lifetime + Time.deltaTime;

		if(lifetime > lifetimeMax)
        {
			// Removed 0.2 seconds later; resetting lifetime keeps it from asking again every frame
			// until then.
			Destroy(this.gameObject, 0.2f);
            lifetime = 0;
        }
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Ball")
		{
		}
	}
}
