using UnityEngine;

/// <summary>
/// Destroys its object once it has been alive longer than lifetimeMax seconds.
/// </summary>
public class ParticleAutoDeleter : MonoBehaviour 
{
	public float lifetimeMax;

	private float lifetime;

	// Use this for initialization
	void Start () 
	{
		this.lifetime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		lifetime = lifetime + Time.deltaTime;

		if (lifetimeMax < lifetime)
		{
			//lifetimeMaxを超えたら削除
			Destroy(this.gameObject);
		}
	}
}
