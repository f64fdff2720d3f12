// The prefabs the game loads by path through BResourcesManager (Resources "_Data/<Tag>/<res>"), made in code as plain
// prefabs: a BResourcesData whose asset is the prefab's own transform, carrying the components the code needs.
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Prefabs
    {
        public static void Register()
        {
            foreach (string res in new[] { "Plane01", "Plane02", "Plane03" }) Resource("Hero", res, Hero);
        }

        static readonly FieldInfo s_Res = typeof(BResourcesData).GetField("m_Res", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Registers "_Data/tag/res": a prefab whose BResourcesData hands out its own transform.</summary>
        public static GameObject Resource(string tag, string res, Action<GameObject> fill)
        {
            GameObject prefab = EngineLoop.MakePrefab(res, go =>
            {
                s_Res.SetValue(go.AddComponent<BResourcesData>(), go.transform);
                fill(go);
            });
            EngineLoop.RegisterResource("_Data/" + tag + "/" + res, prefab);
            return prefab;
        }

        // A hero plane: the unit on the root, two attack points (slot 1 main gun, slot 2 power gun) and a body.
        static void Hero(GameObject go)
        {
            BUHero hero = go.AddComponent<BUHero>();
            hero.Camp = BUCamp.CampType.ctHero;
            hero.Attacker = Build.Add<BUAttacker>("Attacker", go.transform);
            Build.Add<BUAttackPoint>("Gun", hero.Attacker.transform);
            Build.Add<BUAttackPoint>("GunCrt", hero.Attacker.transform);
            GameObject body = Build.Go("Body", go.transform, typeof(Rigidbody2D), typeof(CircleCollider2D));
            hero.Body = body.AddComponent<BUBody>();
            CombatPrefabs.ArmHero(go); // combat parts: guns placed, bomb/laser/shield skills
        }
    }
}
