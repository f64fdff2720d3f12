/*
 * A drop-down list built on Selectable, whose entries are either plain text or "[r,g,b,a]text",
 * where the bracket prefix sets that entry's text color. OnEnable caches components, finds or
 * creates the display Text and shows the first entry. A pointer press toggles the list:
 * CreatShowList builds a child node holding a background, a highlight bar and one Text plus
 * U_UIPopupSelectItem per entry, and ClosePopupList destroys it. Picking an item calls
 * OnValueChanged, which stores the choice, fires OnStateChanged, copies its text and color to the
 * display and closes the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/PopupList")]
[RequireComponent(typeof(Image))]
public class U_UIPopupList : Selectable
{
    public Sprite BackGroudSprite;
    public Color BackGoundColor;
    public Sprite HeightLightSprite;
    public Color HeightLightColor;
    /// <summary>
    /// Raw entries, each in the form "text" or "[r,g,b,a]text". The text is whatever follows the
    /// single ']'.
    /// </summary>
    [SerializeField]
    private string[] Opthions;
    private string CurrentSelectItem;
    [SerializeField]
    private Text CurretShowItem;
    private RectTransform CurrentTrans;
    private Image CurrentImage;
    private Image HeightLightImage;
    /// <summary>
    /// Stays -1 until OnEnable or a selection sets an index.
    /// </summary>
    private int CurrentOpthionsIndex = -1;
    private List<U_UIPopupSelectItem> ItemList;
    [SerializeField]
    private EventSystem m_EventSystem;
    /// <summary>
    /// Non-null exactly while the list is open; both OnPointerDown and CreatShowList test it.
    /// </summary>
    private GameObject CurrentDownListNode;
    private bool IsCanDestory;
    /// <summary>
    /// Set by the items while the pointer is over one of them.
    /// </summary>
    public bool DownListIsFouces = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Current string Of Select option
    /// </summary>
    public string SelectItem { get { return CurrentSelectItem; } }

    /// <summary>
    /// Current Index of Selected string 
    /// </summary>
    public int SelectItemIndex { get { return CurrentOpthionsIndex; } }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (CurrentDownListNode == null) { CreatShowList(); }
        else { ClosePopupList(); }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        // While the pointer is over an item, losing selection leaves the list open so that the
        // item's own selection can still be handled.
        if (DownListIsFouces) { return; }

        ClosePopupList();
    }

    public void CreatShowList()
    {
        if (CurretShowItem != null)
        {
            // If the list is already open, nothing is done, so a second list is never built.
            if (CurrentDownListNode != null) { return; }

            if (ItemList == null) { ItemList = new List<U_UIPopupSelectItem>(); }

            int listSize = 0;

            // With no options, the method returns before creating any objects.
            if (Opthions != null && Opthions.Length > 0)
            {
                listSize = Opthions.Length;
            }
            else { return; }

            CurrentDownListNode = new GameObject("DownListNode");
            CurrentDownListNode.transform.SetParent(transform);

            Image listImage = CurrentDownListNode.AddComponent<Image>();
            listImage.sprite = BackGroudSprite;
            listImage.type = Image.Type.Sliced;
            listImage.color = BackGoundColor;
            //set size
            listImage.rectTransform.sizeDelta = new Vector3(CurrentTrans.sizeDelta.x, CurrentTrans.sizeDelta.y * Opthions.Length);
            listImage.rectTransform.anchoredPosition = new Vector2(0f, -CurrentTrans.sizeDelta.y * Opthions.Length);
            listImage.rectTransform.localScale = Vector3.one;
            listImage.rectTransform.localRotation = Quaternion.identity;
            listImage.rectTransform.pivot = Vector2.zero;
            listImage.rectTransform.anchorMin = Vector2.zero;
            listImage.rectTransform.anchorMax = Vector2.zero;

            GameObject heightLight = new GameObject("HeightLightPlane");
            heightLight.transform.SetParent(CurrentDownListNode.transform);
            HeightLightImage = heightLight.AddComponent<Image>();
            HeightLightImage.sprite = HeightLightSprite;
            HeightLightImage.type = Image.Type.Sliced;
            HeightLightImage.color = HeightLightColor;
            // The highlight bar is one row high and anchored to the top centre of the list, so it
            // starts over the first item.
            HeightLightImage.rectTransform.sizeDelta = new Vector3(CurrentTrans.sizeDelta.x, CurrentTrans.sizeDelta.y);
            HeightLightImage.rectTransform.anchoredPosition = Vector3.zero;
            HeightLightImage.rectTransform.localScale = Vector3.one;
            HeightLightImage.rectTransform.localRotation = Quaternion.identity;
            HeightLightImage.rectTransform.pivot = new Vector2(0.5f, 1);//top
            HeightLightImage.rectTransform.anchorMin = new Vector2(0.5f, 1);//top
            HeightLightImage.rectTransform.anchorMax = new Vector2(0.5f, 1);//top

            // Texts and colors are parsed from the same entries, so index i in each array refers
            // to the same option.
            string[] opthionsData = ParseOpthionsData(Opthions);
            Color[] opthionColor = ParseOpthionsColor(Opthions);
            Debug.Log("ListColor = " + opthionColor.Length);
            //creat some label
            for (int i = 0; i < opthionsData.Length; i++)
            {
                GameObject itemGameObj = new GameObject("Item_" + i);
                itemGameObj.transform.SetParent(CurrentDownListNode.transform);

                Text itemTxt = itemGameObj.AddComponent<Text>();
                itemTxt.text = opthionsData[i];
                itemTxt.color = opthionColor[i];
                itemTxt.alignment = CurretShowItem.alignment;
                itemTxt.font = CurretShowItem.font;
                itemTxt.fontStyle = CurretShowItem.fontStyle;
                itemTxt.fontSize = CurretShowItem.fontSize;
                itemTxt.rectTransform.sizeDelta = new Vector3(CurrentTrans.sizeDelta.x, CurrentTrans.sizeDelta.y);
                // Item i's top sits i rows below the top of the list; a row height of 30 puts item
                // 2 at y -60.
                itemTxt.rectTransform.anchoredPosition = new Vector3(0f, CurrentTrans.sizeDelta.y * i * -1f);
                itemTxt.rectTransform.localScale = Vector3.one;
                itemTxt.rectTransform.localRotation = Quaternion.identity;
                itemTxt.rectTransform.pivot = new Vector2(0.5f, 1);
                itemTxt.rectTransform.anchorMin = new Vector2(0.5f, 1);
                itemTxt.rectTransform.anchorMax = new Vector2(0.5f, 1);

                // This local shadows the CurrentSelectItem field, so the field keeps its value
                // here.
                U_UIPopupSelectItem CurrentSelectItem = itemGameObj.AddComponent<U_UIPopupSelectItem>();
                CurrentSelectItem.CurrentItemIndex = i;
                CurrentSelectItem.CurrenUseText = itemTxt;
                CurrentSelectItem.m_PopupList = this;
                // Every item is given the same highlight RectTransform to move.
                CurrentSelectItem.HeightLightPos = HeightLightImage.rectTransform;
                ItemList.Add(CurrentSelectItem);
            }
        }
    }

    private string[] ParseOpthionsData(string[] Opthion)
    {
        if (Opthion != null && Opthion.Length > 0)
        {
            string[] result = new string[Opthion.Length];

            for (int i = 0; i < Opthion.Length; i++)
            {
                // For example, "[1,0,0,1]Red" gives "Red", while "Plain" is kept whole.
                string[] currentIndex = Opthion[i].Split(']');

                if (currentIndex.Length == 1)
                {
                    result[i] = currentIndex[0];
                }
                else if (currentIndex.Length == 2)
                {
                    result[i] = currentIndex[1];
                }
            }
            return result;
        }
        // Returns null for null or empty input.
        return null;
    }

    private Color[] ParseOpthionsColor(string[] Opthion)
    {
        if (Opthion != null && Opthion.Length > 0)
        {
            List<Color> colorList = new List<Color>();
            for (int i = 0; i < Opthion.Length; i++)
            {
                string[] currentIndex = Opthion[i].Split(']');

                if (currentIndex.Length == 1)
                {
                    Color tempColor = new Color(1f, 1f, 1f, 1f);
                    colorList.Add(tempColor);
                }
                else if (currentIndex.Length == 2)
                {
                    // For example, "[1,0,0,1]Red" leaves "1,0,0,1", four parts, which gives red. A
                    // prefix that doesn't split into four parts gives white, as do plain entries.
                    string tempColorStr = currentIndex[0].Replace("[", string.Empty);
                    string[] colorStr = tempColorStr.Split(',');
                    if (colorStr.Length != 4)
                    {
                        Color tempColor = new Color(1f, 1f, 1f, 1f);
                        colorList.Add(tempColor);
                    }
                    else
                    {
                        // Unlike the TryParse calls in OnEnable, float.Parse throws on a part that
                        // isn't a number.
                        Color tempColor = new Color(float.Parse(colorStr[0]), float.Parse(colorStr[1]), float.Parse(colorStr[2]), float.Parse(colorStr[3]));
                        colorList.Add(tempColor);
                    }
                }
            }

            return colorList.ToArray();
        }
        return null;
    }

    /// <summary>
    /// Chose some Item event
    /// </summary>
    /// <param name="Data"> Select item data </param>
    /// <param name="Index"> Select item Index</param>
    public void OnValueChanged(string Data, int Index)
    {
        CurrentSelectItem = Data;
        CurrentOpthionsIndex = Index;
        // Listeners run before the display is updated and the list is closed.
        OnStateChanged.Invoke(Data);
        if (ItemList != null)
        {
            CurretShowItem.text = Data;
            // The display takes the color of the chosen item's Text, which was set from its parsed
            // prefix.
            CurretShowItem.color = ItemList[Index].CurrenUseText.color;
        }
        ClosePopupList();
    }

    public void ClosePopupList()
    {
        if (CurrentDownListNode != null)
        {
            if (ItemList != null)
            {
                ItemList.Clear();
            }
            ItemList.Clear();
            HeightLightImage = null;
            // Destroying the node also removes the background, the highlight and every item, since
            // they are its children.
            Destroy(CurrentDownListNode);
            CurrentDownListNode = null;
            IsCanDestory = false;
        }
    }

    private void OnEnable()
    {
        base.OnEnable();
        if (m_EventSystem == null)
        {
            // When no EventSystem is assigned, any EventSystem found in the scene is used.
            m_EventSystem = EventSystem.FindObjectOfType<EventSystem>();
        }
        if (CurrentImage == null)
        {
            CurrentImage = GetComponent<Image>();
        }

        if (CurrentTrans == null)
        {
            CurrentTrans = GetComponent<RectTransform>();
        }

        if (CurretShowItem == null)
        {
            // Uses the first child Text; if there is none, creates a centred one sized to the
            // control.
            CurretShowItem = GetComponentInChildren<Text>();
            if (CurretShowItem == null)
            {
                GameObject textShow = new GameObject("ItemShowItem");
                textShow.transform.SetParent(transform);
                textShow.transform.localPosition = Vector3.zero;
                textShow.transform.localRotation = Quaternion.identity;
                textShow.transform.localScale = Vector3.one;
                CurretShowItem = textShow.gameObject.AddComponent<Text>();
                CurretShowItem.alignment = TextAnchor.MiddleCenter;
                CurretShowItem.rectTransform.sizeDelta = new Vector2(CurrentTrans.sizeDelta.x, CurrentTrans.sizeDelta.y);
            }
        }

        // show first sourse
        if (Opthions != null && Opthions.Length > 0)
        {
            // The initial display shows the first entry, in its prefix color when that prefix has
            // four parts. A plain first entry keeps the Text's existing color.
            if (!string.IsNullOrEmpty(Opthions[0]))
            {
                float color_R = 0;
                float color_G = 0;
                float color_B = 0;
                float color_A = 0;

                string[] currentSourse = Opthions[0].Split(']');
                if (currentSourse.Length == 2)// set color and set string
                {
                    string strColor = currentSourse[0].Replace("[", string.Empty);
                    string[] strColorArray = strColor.Split(',');
                    if (strColorArray.Length == 4)
                    {
                        // A part that fails to parse stays 0, so "[1,x,0,1]A" shows "A" in color
                        // (1,0,0,1).
                        float.TryParse(strColorArray[0], out color_R);
                        float.TryParse(strColorArray[1], out color_G);
                        float.TryParse(strColorArray[2], out color_B);
                        float.TryParse(strColorArray[3], out color_A);
                        Color currentColor = new Color(color_R, color_G, color_B, color_A);
                        CurrentSelectItem = currentSourse[1];
                        CurretShowItem.text = CurrentSelectItem;
                        CurretShowItem.color = currentColor;
                    }
                    else
                    {
                        Debug.LogError("Color Set Format Is Erro,Please Check Format! Seting Format: [1.0,1.0,1.0,1.0]string word");
                    }

                    // Index 0 is set even when the color format fails and the text was left
                    // unchanged.
                    CurrentOpthionsIndex = 0;
                }
                else if (currentSourse.Length == 1)
                {
                    CurrentSelectItem = Opthions[0];
                    CurretShowItem.text = CurrentSelectItem;
                    CurrentOpthionsIndex = 0;
                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    [Serializable]
    public class PopupListEvent : UnityEvent<string>
    {
    }

    /// <summary>
    /// Invoked with the chosen text on every selection, including when the same item is chosen
    /// again.
    /// </summary>
    public PopupListEvent OnStateChanged = new PopupListEvent();
}
