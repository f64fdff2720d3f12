/*
 * Expanding bomb: InitBomb puts it on the hero and sets its damage and lifetime, FixedUpdate grows
 * its circle collider each physics step, and a collision with an Enemy-layer object damages that
 * enemy and ends the object's BBullet if it has one.
 */
using UnityEngine;

public class BombCtrl : MonoBehaviour {

    public BUHero Owner;

    public float bombATT;

    public float bombSpeed;

    public CircleCollider2D circle;

    public float AttScaleRatio = 10f;
    public NSprite SpriteSetup;
    public NSAction ActionSetUp;
    // Use this for initialization
    void Start()
    {
        circle = GetComponent<CircleCollider2D>();
        
    }
    public void InitBomb(BUHero _CurHero,float _DurationTime)
    {
        Owner = _CurHero;
        gameObject.layer = LayerMask.NameToLayer("Bomb");
        transform.position = _CurHero.transform.position;
        if(Owner!=null)
        {
            // Adds to whatever bombATT already holds, so with ATT 3 and a preset 5 the bomb deals
            // 3*10+5 = 35.
            bombATT = Owner.ATT * AttScaleRatio + bombATT;
        }
        SpriteSetup.LifeTime = _DurationTime;
    }

    void FixedUpdate()
    {
        // Radius grows linearly: bombSpeed 4 adds 4 units per second of physics time.
        circle.radius += Time.fixedDeltaTime * bombSpeed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            var enemy=collision.gameObject.GetComponentInParent<BUEnemy>();
            if(enemy!=null)
            {
            enemy.OnBeat(bombATT, Owner, enemy.transform.position);
            }

            var Bullet = collision.gameObject.GetComponent<BBullet>();//如果碰到的物体是子弹还是直接销毁效率高
            if (Bullet != null)
            {
                Bullet.Dead(BB.BBDeadResult.drHited);
            }
        }
        
    }

    void Dead()
    {
        Destroy(gameObject);
    }
}
