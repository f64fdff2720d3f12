/*
 * Slides a panel up from a fixed hidden spot and back down, opening the module before the rise and
 * closing it after the fall. Awake caches the rect and computes the raised height, Start closes
 * the module, and OpenMod and CloseMod tween anchoredPosition over MoveTime and then run the
 * caller's callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarBaseUPMod : BUIBaseModule
{
    protected float ShowingDistance;
    public float MoveTime = 1f;

    private RectTransform m_TransRect;

    protected override void Awake()
    {
        base.Awake();
        m_TransRect = GetComponent<RectTransform>();
        // The raised height is the rect height minus 110, so a rect 400 units tall rises to y =
        // 290; the panel starts hidden at y = -50.
        ShowingDistance = m_TransRect.sizeDelta.y-110f;
        m_TransRect.anchoredPosition = new Vector2(0, -50f);
    }

    protected void Start()
    {
        CloseUIModule();
    }

    public virtual void OpenMod(UnityEngine.Events.UnityAction _OnOpen)
    {
        if(m_TransRect != null)
        {
            OpenUIModule();
            // The callback is invoked without a null check, so callers must pass one. Without a
            // RectTransform nothing happens, and the callback is not run.
            m_TransRect.DOAnchorPos(new Vector2(0, ShowingDistance), MoveTime).OnComplete(()=> 
            {
                _OnOpen.Invoke();
            });
        }
    }

    public override void CloseUIModule()
    {
   
            base.CloseUIModule();
 
    }

    public override void OpenUIModule()
    {
  
            base.OpenUIModule();
  
    }

    public virtual void CloseMod(UnityEngine.Events.UnityAction _OnClose)
    {
        if(m_TransRect != null)
        {
            // The callback runs before CloseUIModule, while the module is still open.
            m_TransRect.DOAnchorPos(new Vector2(0, -50f), MoveTime).OnComplete(()=> 
            {
                _OnClose.Invoke();
                CloseUIModule();
            });
        }
    }
   
}
