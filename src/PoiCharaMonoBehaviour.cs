/*
 * Character base that keeps clamped hit points and, in Start, attaches animation events to the
 * controller's clips so named clips call the virtual hooks at set times. Subclasses override the
 * hooks, and the end hooks clear the animator bools for the attack3 and damage states. Start must
 * run before SetSpeed or AddMotionFunc, since both use anim.
 */
using UnityEngine;
public class PoiCharaMonoBehaviour : PoiMonoBehaviour {

    public static int damageState = Animator.StringToHash("Base Layer.damage");
    public static int atk3State = Animator.StringToHash("Base Layer.atk3");
    public static int deadState = Animator.StringToHash("Base Layer.dead");

    [HideInInspector]
	public Animator anim;
	[HideInInspector]
	public AnimationClip clip;

	int m_HP =100;

	public int m_maxHP=100;

	public int GetHP()
	{
		return m_HP;
	}
	
	public void SetHP(int hp)
	{
		m_HP = hp;
	}
	
	public virtual void AddHP(int hp)
	{
		this.m_HP += hp;
		// The sum is clamped to 0..m_maxHP, so with a max of 100, 90 plus 30 becomes 100.
		this.m_HP = Mathf.Clamp( this.m_HP ,0 , m_maxHP);
	}

	public override void Start () {

		anim = GetComponent<Animator> ();

		AddMotionFunc ("die3", "OnDeadEnd", 1000);
		AddMotionFunc ("atk3", "OnAttack3Before", 0.4f);
		// atk3 fires OnAttack3Before at 0.4 s and OnAttack3 at 0.477 s, while a time of 1000 means
		// the last moment of the clip.
		AddMotionFunc ("atk3", "OnAttack3", 0.168f + 0.309f);
		AddMotionFunc ("atk3", "OnAttack3End", 1000);
		AddMotionFunc ("atk2", "OnAttack2", 0.32f);
		AddMotionFunc ("atk2", "OnAttack2End", 1000); 
		AddMotionFunc ("atk1", "OnAttack2", 0.32f);
		AddMotionFunc ("atk1", "OnAttack2End", 1000); 
		AddMotionFunc ("damage", "OnDamageEnd", 1000);

		m_maxHP = 100;
	}
	
	public virtual void OnDeadEnd()
	{
	}

	public virtual void OnAttack2()
	{
	}

	public virtual void OnAttack2End()
	{
	}

	public virtual void OnAttack3()
	{
	}
    public virtual void OnAttack3Before()
    {
    }
    
    public virtual void OnAttack3End()
    {
        anim.SetBool("attack3", false);
    }

    public virtual void OnDamageEnd()
    {
        anim.SetBool("damage", false);
    }
	public void SetSpeed(float v)
	{
		if (anim.isInitialized == true)
		{
			anim.SetFloat("Speed", v);
		}
	}
	
	public void AddMotionFunc(string motionName, string funcName,float time=1000)
	{
		AnimationClip clip = System.Array.Find(anim.runtimeAnimatorController.animationClips, animClip => animClip.name.Equals(motionName));
		if(clip)
		{
			AnimationEvent e = new AnimationEvent();
			e.functionName = funcName;
			e.intParameter = 0;
			// Times past the clip's end are clamped to just before it: with a 0.8 s clip, 1000
			// becomes 0.79 s.
			if(time >= clip.length) time = clip.length-0.01f;
			e.time = time;
			
			// If the clip already has an event with the same function and nearly the same time,
			// nothing is added, so repeated calls don't stack duplicates.
			for( int i = 0 ; i< clip.events.Length ; i++)
			{
				if(clip.events[i].functionName == funcName && Mathf.Approximately(clip.events[i].time , time))
					return;
			}
			
			clip.AddEvent(e);
		}
	}
}
