/*
 * Runs an AI unit as an ordered chain of BAIStep children. After the object is enabled it opens on
 * a short delay, begins the first step, and advances each time a step reports back through
 * OneStepEnd; when no steps remain it destroys its own object. It binds to its parent transform,
 * registering a move director, a facer and a detector there, and adds an action executor if the
 * parent has none. AISmart scales the detection range, timing and tolerances, and FixedUpdate uses
 * them to send facing and alignment words to the current step once a target is known.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("DMX/AI/AI")]
public class BAI : MonoBehaviour, IBAITargeted {

	
	protected BAIStep[] mSteps;
	public int NowStepIndex = 0;
	/// <summary>
	/// NowStepIndex is one-based: 0 means no step has begun and n maps to mSteps[n-1], so any value
	/// outside 1..Length yields null.
	/// </summary>
	public BAIStep NowStep
	{
		get
		{
			if (NowStepIndex < 1 || NowStepIndex > mSteps.Length)
			{
				return null;
			}
			return mSteps[NowStepIndex - 1];
		}
	}

	[HideInInspector]
	public Transform OwnerTrans;

	protected BAIActionExcuter mExecuter;
	public float Speed = 5f;
	public float TrunSpeed = 180f;
	public float FaceSpeed = 360f;
	public float AISmart = 50f;
	protected Transform mTarget;
	public Transform Target
	{
		get
		{
			return mTarget;
		}
	}
	public BUUnit Owner;
	protected float mLastSmart = 0f;

	public Transform GetTarget()
	{
		return Target;
	}

	public Transform GetTransform()
	{
		return OwnerTrans;
	}

	public void Init(Hashtable _param)
	{
		// Each value is unboxed straight to float, so every key must be present and hold a boxed
		// float, or the cast throws.
		Speed=(float)_param["Speed"];
		TrunSpeed = (float)_param["TrunSpeed"];
		FaceSpeed = (float)_param["FaceSpeed"];
		AISmart = (float)_param["AISmart"];
	}

	void Awake()
	{
		// Steps are gathered in hierarchy order, which fixes the order StepNext begins them.
		mSteps = GetComponentsInChildren<BAIStep>();
	}
	void Start()
	{
		Owner = GetComponentInParent<BUUnit>();
		if (Owner != null)
		{
			gameObject.layer = Owner.gameObject.layer;
		}
		OwnerTrans = transform.parent;
		// With no parent there is nothing to drive, so the AI disables itself; OnDisable then
		// calls Close, which destroys it.
		if (OwnerTrans == null)
		{
			gameObject.SetActive(false);
			return;
		}
		BPMoveDirector.AddDirector(OwnerTrans);
		BPFacer.AddFace(OwnerTrans, BPFaceType.ftNone, Vector3.zero, null);
		mExecuter = OwnerTrans.GetComponent<BAIActionExcuter>();
		if (mExecuter == null)
		{
			mExecuter = OwnerTrans.gameObject.AddComponent<BAIActionExcuter>();
		}

        if (Owner != null)
        {

            // Detection range and interval come from SmartDetect and SmartTime; an AI without a
            // BUUnit owner registers under ctNaan.
            BUDetector.AddDetact(transform, Owner.Camp, SmartDetect, SmartTime);
            
        }
        else
		{

            BUDetector.AddDetact(transform, BUCamp.CampType.ctNaan, SmartDetect, SmartTime);
        }


    }

	protected void RequestTargetDetect(Transform _target)
	{
		if (_target != null)
		{
			mTarget = _target;
			BroadcastMessage("RequestAITarget", _target.position, SendMessageOptions.DontRequireReceiver);
		}
	}


	/// <summary>
	/// Clamps a negative index to 0, then advances and begins the next step; it returns false once
	/// every step has begun, which callers treat as the signal to Close. With 3 steps, index 3
	/// returns false.
	/// </summary>
	protected bool StepNext()
    {

        if (NowStepIndex < 0)
        {
            NowStepIndex = 0;
        }
		if (NowStepIndex >= mSteps.Length)
		{
			return false;
		}
		NowStepIndex++;
		mSteps[NowStepIndex-1].Begin();
        return true;
	}

	public void Open()
	{
        
        mLastSmart = Time.time;
        
        NowStepIndex = 0;

		if (!StepNext())
		{
			Close();
		}
	}

	public void Close()
    {
        

        mLastSmart = Time.time;
        NowStepIndex = 0;
		Destroy(gameObject);
	}

	void OnDisable()
	{
		Close();
	}

	void OnEnable()
	{
		Invoke("Open", 0.02f);
	}

	public void OneStepEnd(BAIStep _sender)
	{
		if (!StepNext())
		{
			Close();
		}
	}

	public void RequestAIAciotn_attack(
		string _apname,
		float _life,
		Vector2 _dir)
	{
		if (mExecuter != null)
		{
			mExecuter.AIAciotn_attack(_apname, _life, _dir);
		}
	}
	/// <summary>
	/// Smarter AIs get a tighter facing tolerance: AISmart 50 gives 1 + 0.5 * 2 = 2 degrees, and
	/// AISmart 100 gives 1.5.
	/// </summary>
	public float SmartAngle
	{
		get
		{
			return 1f + 0.5f * (100f / AISmart);
		}
	}
	public float SmartDetect
	{
		get
		{
			// AISmart is a float, so this is float division: 50 gives 6.
			return 1f + AISmart / 10;
		}
	}
	public float SmartSpace
	{
		get
		{
			// AISmart 50 gives 0.5 + 0.05 * 2 = 0.6 units.
			return 0.5f + 0.05f * (100f / AISmart);
		}
	}
	public float SmartTime
	{
		get
		{
			// AISmart 50 gives 0.2 seconds.
			return 10f / AISmart;
		}
	}
	void FixedUpdate()
	{
		if (NowStep == null)
		{
			return;
		}
		if (AISmart <= 0)
		{
			AISmart = 1;
		}
		// Words are held back until more than 10/AISmart seconds have passed since mLastSmart.
		// Only Open and Close set mLastSmart, so after that first delay the checks run on every
		// physics step.
		if (Time.time - mLastSmart <= 10f / AISmart)
		{
			return;
		}
		Transform _t = Target;
		if (_t != null)
		{
			var _dir = (_t.position - OwnerTrans.position).normalized;
			// The owner's up axis is taken as its facing. When the angle to the target is under
			// SmartAngle, the step gets wtFaceToTarget with the angle truncated to an int.
			float _a = Vector3.Angle(_dir, OwnerTrans.up);
			if (_a < SmartAngle)
			{
				NowStep.SendWord(BAIWordType.wtFaceToTarget, (int)_a);
			}
			// Each axis is checked against SmartSpace on its own. With AISmart 50 the limit is
			// 0.6, so an x offset of 0.4 sends wtOnTargetX with value 0.
			_a = Mathf.Abs(_t.position.x - OwnerTrans.position.x);
            

            if (_a < SmartSpace)
			{
				NowStep.SendWord(BAIWordType.wtOnTargetX, (int)_a);
			}
			_a = Mathf.Abs(_t.position.y - OwnerTrans.position.y);
			if (_a < SmartSpace)
			{
				NowStep.SendWord(BAIWordType.wtOnTargetY, (int)_a);
			}
		}

	}

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The sphere's radius is SmartSpace, the axis-alignment tolerance.
        Gizmos.DrawWireSphere(transform.position, this.SmartSpace);
    }
}
