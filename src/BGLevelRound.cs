using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGLevelRound : MonoBehaviour
{
    public int RoundID;
    public string InitError;
    public bool Running = false;
    public bool HaveBoss = false;
    public bool BossDead = false;
    public bool EventsBegin = false;
    protected BGLevel mOwner;
    bool _hasCommitRoundEnd = false;
    public List<GameObject> mKeyObjects = new List<GameObject>();

    void Awake()
    {
        mOwner = transform.parent.GetComponent<BGLevel>();
    }

    /// <summary>
    /// begin
    /// </summary>
    public void RoundBegin()
    {
        Running = true;
        this.name += "---";
        BroadcastMessage("RequestNodeActive",SendMessageOptions.DontRequireReceiver);

        // The round ends when every child node has gone and every key object has died or been
        // removed.
        StartCoroutine(RoundEndCheker());
    }

    IEnumerator RoundEndCheker()
    {
        // Waits one frame so nodes broadcast to this frame can start first.
        yield return 0;

        while(transform.childCount > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        while (mKeyObjects.Count > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return 1;
        RoundEnd();
    }

    /// <summary>
    /// end
    /// </summary>
    public void RoundEnd()
    {
        StopAllCoroutines();
        Running = false;
        this.name += "]";

        // If a node has already reported the end through QueryEndFromNode, the owner is not told a
        // second time.
        if (_hasCommitRoundEnd == false)
            mOwner.OnRoundEnd(this);
    }

    #region key logic api

    /// <summary>
    /// reportor for enemy died
    /// </summary>
    public void QueryEndFromNode(BGLevelNode _sender)
    {
        // The flag is set only when the owner is notified, so a later RoundEnd still notifies the
        // owner while key objects remain.
        if (_hasCommitRoundEnd == false && mKeyObjects.Count < 1)
        {
            mOwner.OnRoundEnd(this);
            _hasCommitRoundEnd = true;
        }
    }

    public void AddHatchUnit(BGLevelNode _sender, BUUnit _who)
    {
        mOwner.RegistRoundHatch(_sender, _who);
        bool bFinalBoss = _sender.Key == BGLevelNode.LevelRoundType.rtFinnally;
        // Only hatched units from a final round node are flagged as the final boss.
        BGLevelObject.AddHatched(_who.gameObject, bFinalBoss, OnHatchedDead);

        // Only kill-all and final rounds hold the round open until these units die.
        if (_sender.Key == BGLevelNode.LevelRoundType.rtKillAll ||
            _sender.Key == BGLevelNode.LevelRoundType.rtFinnally)
        {
            if (!mKeyObjects.Contains(_who.gameObject))
                mKeyObjects.Add(_who.gameObject);
        }
    }

    void OnHatchedDead(BGLevelObject _who)
    {
        // Deaths during exit teardown are ignored so they cannot end the level.
        if (BGCenter.CENTER.State != BGState.gsExit)
        {
            if (mKeyObjects.Contains(_who.gameObject))
                mKeyObjects.Remove(_who.gameObject);

            // final boss handler
            if (_who.IsBoss)
            {
                if (BGCenter.CENTER.IsUnlimitLevel)
                    ICMusicPlayer.PlayFighting();

                if (BGCenter.CurrentHero != null && BGCenter.CurrentHero.Body != null)
                    BGCenter.CurrentHero.Body.CloseTrigger();

                //really end
                if (mOwner.LevelState != BGLevelState.lsEnd)
                    mOwner.End(BGLevelResultType.lrtSuccess);
            }
        }
    }

    #endregion

    public void AddRoundNode(BGLevelRoundInfo _info)
    {
        GameObject _nodeGo = new GameObject(_info.ID);
        _nodeGo.transform.SetParent(transform);
        BGLevelNode _node = _nodeGo.AddComponent<BGLevelNode>();
        _node.Init(_info);
        if (_node.Avilable == false)
        {
            InitError += ("Node:"+_info.ID + "  InitErr ;");
            // The whole node object is removed so it does not stay as a child and keep the
            // round from ending.
            Destroy(_nodeGo);
        }
    }

    protected void RequestLevelEnd()
    {
        StopAllCoroutines();
        Running = false;
        this.name += "]";
    }

    public void DestroyKeyObject(bool _Immediate = false)
    {
        if (mKeyObjects == null) return;
        // After DestroyImmediate the entry reads as null, so i-- revisits it and moves on. A
        // deferred Destroy is not null until the frame ends, so its entry is taken out of the list
        // and i-- visits the next one. Enemies leave the list through their death callback.
        for (int i = 0; i < mKeyObjects.Count; i++)
        {
            if (mKeyObjects[i] == null) continue;
            BUEnemy _eeny = mKeyObjects[i].GetComponent<BUEnemy>();
            if(_eeny != null)
            {
                if (_eeny.IsBoss)
                {
                    _eeny.BossDead();
                }
                else
                    _eeny.Dead();
            }
            else
            {
                if(_Immediate)
                {
                    DestroyImmediate(mKeyObjects[i]);
                    i--;
                }
                else
                {
                    Destroy(mKeyObjects[i]);
                    mKeyObjects.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
