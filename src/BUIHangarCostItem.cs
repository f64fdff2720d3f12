/*
 * Cost entry in the hangar UI that extends the base reward item with the player's owned amount and
 * an optional particle effect.
 */
using UnityEngine;

public class BUIHangarCostItem : BUIComBaseRewardItem
{
    public int OwnItemCount;
    public ParticleSystem PartSys;
    public BUIHangarCostItem()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void InitItem(Transform _Parent, int _Id, int _Count)
    {
        base.InitItem(_Parent, _Id, _Count);
    }

    public virtual void InitItem(Transform _Parent, int _Id, int _Count, int _OwnCount)
    {
        InitItem(_Parent, _Id, _Count);

        // For the three currency ids the text already in ItemCountTx gets the owned amount in
        // front: owned 120 and text "50" give "120 / 50".
        OwnItemCount = _OwnCount;
        if (ItemCountTx != null)
        {
            if (_Id == (int)EN_ConsumeType.GOLD || _Id == (int)EN_ConsumeType.DIAMOND || _Id == (int)EN_ConsumeType.BIOH)
            {
                ItemCountTx.text = OwnItemCount + " / " + ItemCountTx.text;
            }
            else
            {
                ItemCountTx.text = ItemCountTx.text;
            }
        }
    }

    /// <summary>
    /// Plays the effect only when a particle system is assigned; otherwise does nothing.
    /// </summary>
    public void PlayEffect()
    {
        if (PartSys != null)
        {
            PartSys.Play();
        }
    }
}
