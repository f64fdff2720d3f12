/*
 * A BB that moves itself. Each Fire attaches a mover along the bullet's current up direction at
 * Speed and a scaler, both optionally driven by Curves, plus either a spin or a facing component.
 * BBarrage sets Curves and Speed before calling Fire, so Reset reads the values for the current
 * shot.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class BBullet : BB {
	[HeaderAttribute(".可选项Curvers 速度变化曲线  缩放曲线..")]
	public BPCurve Curves;

	[HeaderAttribute(".旋转速度（角度）.")]
	public float AngleSpeed=0;	
	public float Speed=2;
	public BPFaceType FaceType;


	protected BPTranser mTranser;
	protected BPScaler mScaler;
	protected BPRotar mRotar;
	protected BPFacer mFacer;

	protected override void OnFire (GameObject _ob){
		base.OnFire (_ob);
		Reset();
	}
	void Reset(){
		mTranser=BPTranser.AddTranser(transform,transform.up,Speed);
		if(Curves!=null){
			mTranser.SetCurve(Curves.SpeedCurve,Curves.CurveLife);
		}
		mScaler=BPScaler.AddScaler(transform,1);
		if(Curves!=null){
			mScaler.SetCurve(Curves.ScaleScuve,Curves.CurveLife);
		}

		// Spin is used only for FT_TowardsBack with a nonzero AngleSpeed, and the facer is then
		// removed so the two don't both set the rotation. With FT_TowardsBack and AngleSpeed 0,
		// neither branch runs.
		if(FaceType==BPFaceType.FT_TowardsBack && AngleSpeed!=0){
			mRotar=BPRotar.AddRotar(transform,AngleSpeed);
			if(mFacer!=null){
				Destroy(mFacer);
			}
		}else if(FaceType!=BPFaceType.FT_TowardsBack){
			mFacer=BPFacer.AddFace(transform,FaceType);
			if(mRotar!=null){
				Destroy(mRotar);
			}
		}
	}
	/// <summary>
	/// Takes effect at the next Fire, because Reset reads Speed only when the translator is added.
	/// </summary>
	public void SetSpeed(float _speed){
		Speed=_speed;
	}
}
