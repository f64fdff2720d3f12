// Stand-in for Unity UI controls (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup, Slider, InputField, driven by the pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Selectable, no transition runs here: pointer and selection state never change
    /// the target graphic's color or sprite, nor the animator.
    /// </summary>
    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        static readonly List<Selectable> s_Selectables = new List<Selectable>();
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        [NonSerialized] bool m_PointerInside, m_PointerDown, m_HasSelection;

        protected Selectable() { }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
            }
        }
        // Left empty, it is the object's own Graphic (what the inspector fills in when the control is added).
        public Graphic targetGraphic
        {
            get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }
        public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }

        // Interactable, and no enclosing CanvasGroup forbids it (up to one that ignores its parents).
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            List<CanvasGroup> groups = new List<CanvasGroup>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                t.gameObject.GetComponents(groups);
                bool stop = false;
                foreach (CanvasGroup g in groups)
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            return true;
        }

        protected override void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
        protected override void OnEnable() { base.OnEnable(); s_Selectables.Add(this); }
        protected override void OnDisable()
        {
            s_Selectables.Remove(this);
            m_PointerInside = m_PointerDown = m_HasSelection = false;
            base.OnDisable();
        }

        protected bool IsPressed() { return IsActive() && m_PointerInside && m_PointerDown; }

        // The nearest enabled, interactable Selectable lying in that direction from this one.
        public Selectable FindSelectable(Vector3 dir)
        {
            dir = dir.normalized;
            // Measures from and to transform positions. Unity starts from the edge of this
            // object's rect in that direction, aims at the centers of the other rects, and skips
            // Selectables whose navigation is None. With large or off-center rects, the two can
            // pick different targets.
            Vector3 pos = transform.position;
            float best = float.NegativeInfinity;
            Selectable pick = null;
            foreach (Selectable s in s_Selectables.ToArray())
            {
                if (s == this || s == null || !s.IsInteractable()) continue;
                Vector3 v = s.transform.position - pos;
                float dot = Vector3.Dot(dir, v);
                if (dot <= 0f) continue;
                float score = dot / v.sqrMagnitude;
                if (score > best) { best = score; pick = s; }
            }
            return pick;
        }

        public virtual void OnMove(AxisEventData eventData)
        {
            Vector3 dir;
            switch (eventData.moveDir)
            {
                case MoveDirection.Left: dir = Vector3.left; break;
                case MoveDirection.Right: dir = Vector3.right; break;
                case MoveDirection.Up: dir = Vector3.up; break;
                case MoveDirection.Down: dir = Vector3.down; break;
                default: return;
            }
            Selectable next = FindSelectable(transform.rotation * dir);
            if (next == null || !next.IsActive() || EventSystem.current == null) return;
            eventData.Use();
            EventSystem.current.SetSelectedGameObject(next.gameObject, eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            m_PointerDown = true;
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_PointerDown = false;
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { m_PointerInside = true; }
        public virtual void OnPointerExit(PointerEventData eventData) { m_PointerInside = false; }
        public virtual void OnSelect(BaseEventData eventData) { m_HasSelection = true; }
        public virtual void OnDeselect(BaseEventData eventData) { m_HasSelection = false; }
    }

    /// <summary>
    /// Unity's Button also clicks on a submit event from keyboard or gamepad; here only a left
    /// pointer click raises onClick.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        protected Button() { }

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        protected Toggle() { }

        public ToggleGroup group { get { return m_Group; } set { SetToggleGroup(value, true); } }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); }
        protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
        }

        // Raises onValueChanged only on a change. In a group that may not be left empty, a toggle cannot turn
        // itself off; turning one on turns the others of its group off.
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        [NonSerialized] readonly List<Toggle> m_Toggles = new List<Toggle>();

        protected ToggleGroup() { }

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        protected override void Start() { EnsureValidState(); base.Start(); }
        protected override void OnEnable() { EnsureValidState(); base.OnEnable(); }

        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }

        // Turns every other toggle of the group off.
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            if (toggle == null || !m_Toggles.Contains(toggle))
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t == toggle) continue;
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
            m_AllowSwitchOff = old;
        }

        // A group that may not be left empty keeps one toggle on.
        public void EnsureValidState()
        {
            if (!m_AllowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0)
            {
                m_Toggles[0].isOn = true;
                NotifyToggleOn(m_Toggles[0]);
            }
        }
    }

    /// <summary>
    /// Unlike Unity's Slider, there is no dragging and no fill or handle to move: the value changes
    /// only through its setters.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider() { }

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value, true); } }
        public virtual float value { get { return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value; } set { Set(value, true); } }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); }

        // Clamped to [minValue, maxValue] (rounded with wholeNumbers); onValueChanged is raised only on a change.
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = (float)Math.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] TouchScreenKeyboardType m_KeyboardType = TouchScreenKeyboardType.Default;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [NonSerialized] bool m_AllowInput;

        protected InputField() { }

        // Setting the text cuts it to characterLimit and raises onValueChanged when it changes.
        public string text
        {
            get { return m_Text; }
            set
            {
                // Unity's InputField also applies its content-type validation, and in its default
                // single-line mode drops newline and tab characters. Here only NUL characters are
                // removed before the characterLimit cut.
                if (value == null) value = "";
                value = value.Replace("\0", "");
                if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
                if (m_Text == value) return;
                m_Text = value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
        public TouchScreenKeyboardType keyboardType { get { return m_KeyboardType; } set { m_KeyboardType = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }

        /// <summary>
        /// Only marks editing as active. Unlike Unity, no touch-screen keyboard opens and no typed
        /// key reaches the text, which changes only through the text setter.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_AllowInput = true;
        }
        // Ends editing: onEndEdit gets the text.
        public void DeactivateInputField()
        {
            if (!m_AllowInput) return;
            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        /// <summary>
        /// Disabling ends editing here without raising onEndEdit. Unity's InputField goes through
        /// DeactivateInputField when disabled, so it reports the text.
        /// </summary>
        protected override void OnDisable() { m_AllowInput = false; base.OnDisable(); }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            ActivateInputField();
        }
    }
}
