// Stand-in for Unity's Canvas and CanvasGroup and for uGUI (UnityEngine.UI): Graphic, Text, Image, Selectable, Button, Toggle,
// ToggleGroup. Nothing is drawn or ray-cast; the components keep their state, and the host clicks a Button or Toggle with Click(),
// which does what a finger's click does in Unity (only when active, interactable and not blocked by a CanvasGroup).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] private bool m_OverrideSorting;
        [SerializeField] private int m_SortingOrder;

        public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;
        [SerializeField] private bool m_IgnoreParentGroups;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
        public bool ignoreParentGroups { get => m_IgnoreParentGroups; set => m_IgnoreParentGroups = value; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;
        private Color m_CrossFadeColor = Color.white;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        /// <summary>Unity tweens the CanvasRenderer's tint (not color) to the target; here the tint takes it at once.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha) targetColor.a = m_CrossFadeColor.a;
            m_CrossFadeColor = targetColor;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get => m_Font; set => m_Font = value; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Type type { get => m_Type; set => m_Type = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }

        /// <summary>interactable, and no enabled CanvasGroup above (up to one with ignoreParentGroups) forbids interaction.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && GroupsAllow(g => g.interactable);
        }

        /// <summary>Whether a click can reach this control: active, enabled, interactable, raycasts not blocked off by a CanvasGroup.</summary>
        protected bool CanBeClicked()
        {
            return isActiveAndEnabled && IsInteractable() && GroupsAllow(g => g.blocksRaycasts);
        }

        private bool GroupsAllow(System.Func<CanvasGroup, bool> allows)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!allows(g)) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>Host API: a finger's click; invokes onClick when the button can be clicked. Returns whether it could.</summary>
        public bool Click()
        {
            if (!CanBeClicked()) return false;
            m_OnClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn && isActiveAndEnabled) m_Group.NotifyToggleOn(this);
                }
            }
        }

        /// <summary>Setting it tells the group (the others in it switch off) and invokes onValueChanged, as Unity's Toggle.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && isActiveAndEnabled)
                {
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>Host API: a finger's click flips isOn when the toggle can be clicked. Returns whether it could.</summary>
        public bool Click()
        {
            if (!CanBeClicked()) return false;
            isOn = !isOn;
            return true;
        }

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            if (m_Group != null) m_Group.RegisterToggle(this);
        }

        internal override void OnEngineRemoved()
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            base.OnEngineRemoved();
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

        /// <summary>Switches every other active toggle of the group off.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t == toggle || t == null || !t.isActiveAndEnabled) continue;
                t.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            foreach (Toggle t in m_Toggles)
                if (t != null && t.isActiveAndEnabled && t.isOn) return true;
            return false;
        }
    }
}
