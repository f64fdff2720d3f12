/*
 * Singleton countdown display that follows the current hero's shieldTimePos each frame and shows
 * the fill SkillShield passes in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillShieldTimeShow : MonoBehaviour
{

    public static SkillShieldTimeShow instance;

    public Transform target;
    public Image image;

    public SkillShieldTimeShow()
    {
    }

    void Awake()
    {
        if (instance != this)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (transform.parent != null)
        {
            target = transform.parent;
        }
        int i = 0;
        // Climbs to the root of the hierarchy; needs a parent or a preset target.
        while (target.parent != null)
        {
            target = target.parent;
            i++;
        }
        // Hidden until SkillShield scales it up.
        transform.localScale = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (BGCenter.PLAYER.CurrentHero != null)
        {
            Vector3 target1 = BGCenter.PLAYER.CurrentHero.shieldTimePos.transform.position + new Vector3(0, 0, 1);
            // Offset sideways by the root's x.
            target1.x += target.transform.position.x;
            // Lerp clamps t at 1, so at 60 fps 1000*0.0167 ≈ 16.7 makes it snap to the target.
            transform.position = Vector3.Lerp(transform.position, target1, 1000 * Time.deltaTime);
        }
    }

    public void TimeShow(float _fill)
    {
        image.fillAmount = _fill;
    }
}
