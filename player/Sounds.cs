// The sound-effect prefabs the windows hold: an ICSoundEFF on an AudioSource with its clip (a blank placeholder from
// Resources "Sound/<name>"), which ICSoundPlayer plays as a copy under itself when the current scene passes its filter.
using UnityEngine;

namespace Player
{
    public static class Sounds
    {
        public static ICSoundEFF Effect(string name, BAScense.ScenseType filter = BAScense.ScenseType.stAll)
        {
            ICSoundEFF eff = null;
            EngineLoop.MakePrefab(name, go =>
            {
                eff = go.AddComponent<ICSoundEFF>();
                go.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/" + name);
                eff.ScenseFilter = filter;
            });
            return eff;
        }
    }
}
