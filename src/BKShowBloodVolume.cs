/*
 * Keeps a health-bar image on an enemy, 900 units along x from its plane point and matching its
 * local rotation. It sets the fill to the enemy's HP percent and destroys itself when HP reaches
 * zero or the enemy is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class BKShowBloodVolume :MonoBehaviour
{
    public Image BloodImage;
    public BUUnit enemy;
    float CameraOffset = 900;

    public void Update()
    {

        if (enemy != null && enemy.PlanePoint != null)
        {
            this.transform.position = new Vector3(enemy.PlanePoint.position.x + CameraOffset, enemy.PlanePoint.position.y, enemy.PlanePoint.position.z);
            this.transform.localRotation = enemy.PlanePoint.transform.localRotation;

            CountBloodVolume(enemy.HPPercent);

            if (enemy.HPPercent <= 0)
                Destroy(gameObject);
        }
        else if(enemy == null)
        {
              Destroy(gameObject);
        }
    }

    public void CountBloodVolume(float _percent)
    {
        BloodImage.fillAmount = _percent;
    }

}
