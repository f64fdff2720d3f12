// The combat prefabs the game loads by path (_Data/Unit, Barrage, AI, ItemDrop) and the ones inspector fields hold
// (bullets, effects, the hero's skill effects), made in code as plain prefabs carrying the components the code needs.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class CombatPrefabs
    {
        /// <summary>
        /// Layer 8, given to every part of an enemy prefab by SetLayer; CombatScene.Register turns
        /// off collisions between two colliders on this layer.
        /// </summary>
        public const int EnemyLayer = 8;

        /// <summary>
        /// Shared effect prefabs: every bullet plays s_Hit on hit, and every enemy plays s_Hit when
        /// hit and s_Explode when killed.
        /// </summary>
        static EFF s_Hit, s_Explode;
        /// <summary>
        /// The one boss HP bar prefab; only enemies built with boss = true get it as Blood.
        /// </summary>
        static BKShowBloodVolume s_BossHP;

        /// <summary>
        /// Each prefab is built once here; only the effects and the boss bar have to come first,
        /// the other groups could be reordered.
        /// </summary>
        public static void Register()
        {
            // Made first so s_Hit, s_Explode and s_BossHP are set before any bullet or enemy
            // builder below copies them into a prefab.
            s_Hit = Effect("EFF_Hit", 0.2f);
            s_Explode = Effect("EFF_Explode", 0.5f);
            s_BossHP = BossHP();

            // Each bullet prefab gets a speed and a collider radius and is shared by several
            // barrages, e.g. HeroBulletCrt moves at 16 with radius 0.25.
            BB heroShot = Bullet("HeroBullet", 14f, 0.15f), heroBig = Bullet("HeroBulletCrt", 16f, 0.25f);
            BB enemyShot = Bullet("EnemyBullet", 4f, 0.15f), bossShot = Bullet("BossBullet", 4.5f, 0.2f);
            // After the bullet come duration, count, rate, shots and angle: HeroGun01 puts 3
            // bullets across 12 degrees, and HeroGun03 puts 5 across 24.
            Barrage("HeroGun01", heroShot, 0.1f, 1, 0, 3, 12f);
            Barrage("HeroGun02", heroShot, 0.08f, 1, 0, 3, 16f);
            Barrage("HeroGun03", heroShot, 0.1f, 1, 0, 5, 24f);
            Barrage("HeroGunCrt01", heroBig, 0.1f, 1, 0, 5, 30f);
            // EnemyGun01 has 1 shot and angle 0, so a single bullet; BossGun01 spreads 5 over 50
            // degrees.
            Barrage("EnemyGun01", enemyShot, 1f, 1, 0, 1, 0f);
            Barrage("EnemyGun02", enemyShot, 1f, 1, 0, 3, 30f);
            Barrage("BossGun01", bossShot, 1f, 1, 0f, 5, 50f);

            // The Vector2 is the body collider's width and height, and it also places the gun and
            // PlanePoint (see Enemy).
            Enemy<BUEnemy>("Enemy01", new Vector2(0.8f, 0.6f), false);
            Enemy<BUEnemy>("Enemy02", new Vector2(1f, 0.8f), false);
            Enemy<BUEnemy>("Enemy03", new Vector2(1.2f, 1f), false);
            Enemy<BUEnemy>("EnemyMB", new Vector2(1f, 0.8f), false);
            // Bosses use BUBoss and pass true, which adds the shared HP bar.
            Enemy<BUBoss>("Boss01", new Vector2(2.4f, 1.4f), true);
            Enemy<BUBoss>("Boss02", new Vector2(2.8f, 1.6f), true);

            // Straight down the screen, firing at the hero; the boss comes in, then holds and fires.
            AI("AI_Down", 1.8f, new Step(20f, 0.8f, 1.6f));
            // The same single step as AI_Down, with a shorter delay and interval and speed 3
            // instead of 1.8.
            AI("AI_DownFast", 3f, new Step(20f, 0.5f, 1.2f));
            // Step 1 moves 3.5 units with no attack (every 0); step 2 holds and attacks every 1.4
            // s, with delay 0.5.
            AI("AI_Boss", 1.5f, new Step(3.5f, 0f, 0f), new Step(0f, 0.5f, 1.4f));

            // Each name becomes ItemDrop/<name>, and all of them get the same trigger collider and
            // fall settings.
            foreach (string res in new[] { "Star", "HPBox", "EPBox", "Coin", "Diamond", "GemLow" }) Drop(res);
        }

        // ---- effects and bullets (inspector-held prefabs) ----
        static EFF Effect(string name, float life)
        {
            // Life is the effect's lifetime; the EFF on the returned prefab is what fields like
            // Mod_EffOnHit hold.
            return EngineLoop.MakePrefab(name, go => go.AddComponent<EFF>().Life = life).GetComponent<EFF>();
        }

        static BB Bullet(string name, float speed, float radius)
        {
            return EngineLoop.MakePrefab(name, go =>
            {
                // The collider radius is the bullet's hit size; the BBullet added here is returned
                // through its BB base type.
                go.AddComponent<CircleCollider2D>().radius = radius;
                BBullet b = go.AddComponent<BBullet>();
                b.Speed = speed;
                b.LiveMode = BB.BBLiveMode.lmByBound;
                b.LifeHurtMode = BB.BBLifeHurtMode.hdOnce;
                b.FaceType = BPFaceType.ftNone;
                // Reads s_Hit, so Register must have built the hit effect before any bullet.
                b.Mod_EffOnHit = s_Hit;
            }).GetComponent<BB>();
        }

        // Barrage/<name>: a BBarrage firing `shots` bullets spread over `angle` degrees, `count` times a round.
        static void Barrage(string name, BB bullet, float duration, int count, float rate, int shots, float angle)
        {
            Prefabs.Resource("Barrage", name, go =>
            {
                BBarrage b = go.AddComponent<BBarrage>();
                b.bulletPrefab = bullet;
                b.startSpeed = bullet.GetComponent<BBullet>().Speed; // the barrage's Curves (always set) make this the speed
                b.duration = duration;
                b.count = count;
                b.rate = rate;
                b.CombatModel = BCombatMathOption.cdByOwner;
                // The emission child's count and angle set how many bullets each fire makes and
                // how widely they spread.
                BarrageEmission_Sector e = Build.Add<BarrageEmission_Sector>("BarrageEmission_Sector", go.transform);
                e.count = shots;
                e.angle = angle;
            });
        }

        // ---- units ----
        // Unit/<res>: the enemy on the root (layer Enemy), an attacker with one attack point, a solid body.
        static void Enemy<T>(string res, Vector2 size, bool boss) where T : BUEnemy
        {
            Prefabs.Resource("Unit", res, go =>
            {
                T e = go.AddComponent<T>();
                e.Camp = BUCamp.CampType.ctEnemy;
                // The attacker child carries one Gun point half the body height above the root;
                // for Boss01 (height 1.4) that is y 0.7.
                e.Attacker = Build.Add<BUAttacker>("Attacker", go.transform);
                Build.Add<BUAttackPoint>("Gun", e.Attacker.transform).transform.localPosition = new Vector3(0f, size.y * 0.5f, 0f);
                // Collider and rigidbody sit on the Body child; gravity scale 0 keeps the body
                // from falling.
                GameObject body = Build.Go("Body", go.transform, typeof(BoxCollider2D), typeof(Rigidbody2D));
                body.GetComponent<BoxCollider2D>().size = size;
                body.GetComponent<Rigidbody2D>().gravityScale = 0f;
                e.Body = body.AddComponent<BUBody>();
                // PlanePoint sits one full body height below the root, e.g. y -1.4 for Boss01.
                e.PlanePoint = Build.Go("PlanePoint", go.transform).transform;
                e.PlanePoint.localPosition = new Vector3(0f, -size.y, 0f);
                e.Mod_EFFHited = s_Hit;
                e.Mod_EFF_OnKilled = s_Explode;
                if (boss) e.Blood = s_BossHP;
                // Done last, so every child made above (Attacker, Gun, Body, PlanePoint) lands on
                // the enemy layer too.
                SetLayer(go.transform, EnemyLayer);
            });
        }

        static void SetLayer(Transform t, int layer)
        {
            // Depth first: this object, then each child and all of its children, get the same
            // layer.
            t.gameObject.layer = layer;
            foreach (Transform c in t) SetLayer(c, layer);
        }

        // The boss's HP bar, cloned under DTRoot_CombatScene when the boss hatches.
        static BKShowBloodVolume BossHP()
        {
            // The RectTransform makes the bar a UI object; its Fill child is a Filled image, so
            // the HP is drawn through the image's fill amount.
            return EngineLoop.MakePrefab("BossHP", go =>
            {
                go.AddComponent<RectTransform>();
                BKShowBloodVolume hp = go.AddComponent<BKShowBloodVolume>();
                hp.BloodImage = Build.Ui<Image>("Fill", go.transform);
                hp.BloodImage.type = Image.Type.Filled;
            }).GetComponent<BKShowBloodVolume>();
        }

        // ---- AI ----
        // One step: a tween `distance` units along the unit's facing (0 = hold), and a word "ATT" every `every`
        // seconds (0 = none) that a nerve turns into an aimed attack.
        struct Step
        {
            /// <summary>
            /// distance drives the tween; delay and every configure the attack word.
            /// </summary>
            public float distance, delay, every;
            public Step(float distance, float delay, float every) { this.distance = distance; this.delay = delay; this.every = every; }
        }

        /// <summary>
        /// AI/&lt;name&gt;: a BAI with the given Speed and one child per step, named Step1, Step2
        /// and so on in argument order.
        /// </summary>
        static void AI(string name, float speed, params Step[] steps)
        {
            Prefabs.Resource("AI", name, go =>
            {
                BAI ai = go.AddComponent<BAI>();
                ai.Speed = speed;
                for (int i = 0; i < steps.Length; i++)
                {
                    GameObject s = Build.Go("Step" + (i + 1), go.transform, typeof(BAIStep));
                    // distance > 0 tweens to a point L units along the unit's local up (P =
                    // Vector2.up); otherwise a plain BAIDriver with StepLife 9999 holds the step.
                    if (steps[i].distance > 0f)
                    {
                        BAIDriver_Tween move = s.AddComponent<BAIDriver_Tween>();
                        move.To = new BPSapcePoint { Type = BPSpaceType.stLocalDirection, P = Vector2.up, L = steps[i].distance };
                    }
                    else s.AddComponent<BAIDriver>().StepLife = 9999f;
                    // every <= 0 means no attack, so the step gets no word and no nerve.
                    if (steps[i].every <= 0f) continue;
                    // The word is "ATT", sent on a duration clock with Time = every and the step's
                    // Delay, e.g. 1.6 s and 0.8 s for AI_Down.
                    BAIStepWord word = s.AddComponent<BAIStepWord>();
                    word.ClockType = BAIStepWord.BAIClockType.ctDuration;
                    word.Time = steps[i].every;
                    word.Delay = steps[i].delay;
                    word.Word = "ATT";
                    // The nerve's NerveWord must match the word string exactly, or the attack
                    // action under it is never triggered.
                    GameObject nerve = Build.Go("Nerve", s.transform, typeof(BAINerve));
                    nerve.GetComponent<BAINerve>().NerveWord = "ATT";
                    BAIAction_Attack attack = nerve.AddComponent<BAIAction_Attack>();
                    // Fires from every attack point ("ALL"), faces the current hero, and the
                    // action lives 0.5 s.
                    attack.APName = "ALL";
                    attack.Life = 0.5f;
                    attack.AttackFace = BPFaceType.ftCurrentHero;
                }
            });
        }

        // ---- pickups ----
        static void Drop(string res)
        {
            Prefabs.Resource("ItemDrop", res, go =>
            {
                // A trigger collider with radius 0.3, so the pickup reports overlaps without
                // pushing anything.
                CircleCollider2D c = go.AddComponent<CircleCollider2D>();
                c.radius = 0.3f;
                c.isTrigger = true;
                BGDropItem d = go.AddComponent<BGDropItem>();
                d.FallDownSpeed = 2f;
                d.Size = 2f;
            });
        }

        // ---- the hero's combat parts, added to each Hero/<res> prefab ----
        /// <summary>Gun flags and places, the three skills (bomb, laser, shield) and the shield timer's anchor.</summary>
        public static void ArmHero(GameObject go)
        {
            // Needs a BUHero on go; the attack points are searched anywhere below it, inactive
            // ones included.
            BUHero hero = go.GetComponent<BUHero>();
            BUAttackPoint[] points = go.GetComponentsInChildren<BUAttackPoint>(true);
            // Every gun goes to (0, 1, 0). Only the first in hierarchy order is open in normal
            // fire, and all are open in critical fire.
            for (int i = 0; i < points.Length; i++)
            {
                points[i].transform.localPosition = new Vector3(0f, 1f, 0f);
                points[i].OpenInNormal = i == 0;
                points[i].OpenInCrt = true;
            }

            // Bomb() and Laser() run on each call, so each hero prefab gets its own bomb and laser
            // prefab.
            hero.skillBomb = Build.Add<SkillBomb>("SkillBomb", go.transform);
            hero.skillBomb.Mod_EFF_Bomb = Bomb();

            hero.skillLaser = Build.Add<SkillLaser>("SkillLaser", go.transform);
            hero.skillLaser.gorge = Laser();
            hero.skillLaser.laserATT = 2f;

            // The shield collider has radius 0.7 and starts disabled; SkillShield gets a reference
            // to it.
            GameObject shield = Build.Go("SkillShield", go.transform, typeof(CircleCollider2D));
            CircleCollider2D circle = shield.GetComponent<CircleCollider2D>();
            circle.radius = 0.7f;
            circle.enabled = false;
            hero.skillShield = shield.AddComponent<SkillShield>();
            hero.skillShield.circle = circle;
            // The shield effect is an empty prefab (null setup).
            hero.skillShield.Mod_EFF_Shield = EngineLoop.MakePrefab("ShieldBubble", null);

            // The shield timer's anchor sits 1 unit below the hero.
            hero.shieldTimePos = Build.Add<SkillShieldTimePos>("SkillShieldTimePos", go.transform);
            hero.shieldTimePos.transform.localPosition = new Vector3(0f, -1f, 0f);
            // The hero uses its own transform as PlanePoint.
            hero.PlanePoint = hero.transform;
        }

        // The bomb: a solid circle on layer Bomb that grows, hurts what it touches on layer Enemy and ends itself.
        static BombCtrl Bomb()
        {
            return EngineLoop.MakePrefab("Bomb", go =>
            {
                // Starting radius 0.5 and bombSpeed 6; the NSAction on the same object is set to
                // atSelfDestroy.
                BombCtrl bomb = go.AddComponent<BombCtrl>();
                bomb.circle = go.AddComponent<CircleCollider2D>();
                bomb.circle.radius = 0.5f;
                bomb.bombSpeed = 6f;
                bomb.SpriteSetup = go.AddComponent<NSprite>();
                bomb.ActionSetUp = go.AddComponent<NSAction>();
                bomb.ActionSetUp.ActionType = NSActionType.atSelfDestroy;
            }).GetComponent<BombCtrl>();
        }

        // The laser: a gorge from the plane to a target 12 units up; combat cells run along it and hit what they touch.
        static BGorge Laser()
        {
            // The cell prefab is made first so the Combat part can hold it as Mod_Cell.
            BGorgeCombatCell cell = EngineLoop.MakePrefab("LaserCell", go =>
            {
                go.AddComponent<CircleCollider2D>().radius = 0.5f;
                go.AddComponent<BGorgeCombatCell>();
            }).GetComponent<BGorgeCombatCell>();
            return EngineLoop.MakePrefab("Laser", go =>
            {
                BGorge gorge = go.AddComponent<BGorge>();
                gorge.CombatModel = BCombatMathOption.cdByOwner;
                // Target sits 12 units above the laser root; the path's Destn copies that
                // position, with no reference points between.
                gorge.Target = Build.Go("Target", go.transform).transform;
                gorge.Target.localPosition = new Vector3(0f, 12f, 0f);
                BGorgePath_Poly path = Build.Add<BGorgePath_Poly>("Path", go.transform);
                path.Refences = new Transform[0];
                path.Destn = gorge.Target.localPosition;
                // A mesh painter object, then the CombatTR and Combat parts, all children of the
                // laser root.
                Build.Go("Painter", go.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(BGorgePainter));
                Build.Add<BGorgeCombat_TR>("CombatTR", go.transform);
                Build.Add<BGorgeCombat>("Combat", go.transform).Mod_Cell = cell;
            }).GetComponent<BGorge>();
        }
    }
}
