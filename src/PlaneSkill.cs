/*
 * Base skill cycling Ready, inUse and CD, with timers run in Update; subclasses set the state when
 * used and when their effect ends. The static instance points at the last one to run Awake.
 */
using UnityEngine;

public class PlaneSkill : MonoBehaviour {
    public static PlaneSkill instance;

    public string skillName;	//技能名称

    public int skillCount;		//技能释放次数

    public float skillKeepTime;	//技能持续时间

	public float  nowTime;			//持续时间倒计时

    public float skillCD;		//技能耐受

	public float currentCD;		//冷却时间

    public bool test;

    public SkillState skillState;

    public enum SkillState
    {
        None,
        Ready,
        inUse,
        CD,
    }

    public void Awake()
    {
        if (instance != this)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start () {
    }

    public virtual void StartSkill()
    {
        if(skillState == SkillState.CD)
        {
            return;
        }
    }

    // Update is called once per frame
    public virtual void Update () 
	{
		if(skillState == SkillState.inUse)
		{
			nowTime -= Time.deltaTime;	
			// Cooldown already runs during use, so with skillCD 8 and skillKeepTime 5 the later CD
			// phase lasts about 3 seconds.
			if(currentCD>0)
			{
				currentCD -= Time.deltaTime;
			}
		}
        if (skillState == SkillState.CD)
        {
            if (currentCD > 0)
                currentCD -= Time.deltaTime;
            else
            {
                // Refilled here so the next use starts from a full cooldown.
                currentCD = skillCD;
                skillState = SkillState.Ready;
				nowTime = 0;
            }


        }
	}
}
