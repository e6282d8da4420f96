/*
 * Shows one level's name and colour on a Unity button and re-raises the button's click as an event
 * that passes this component, so a subscriber can read its level. Setup assigns the level and
 * layout.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Flow
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Button))]
    public class LevelLoadButton : MonoBehaviour
    {
        public delegate void LevelLoadButtonDelegate(LevelLoadButton button);
        
        public event LevelLoadButtonDelegate OnClick;

        /// <summary>
        /// Not serialized, and set only by Setup.
        /// </summary>
        [NonSerialized]
        public LevelDescriptor level;

        [Header("Layout")]
        [SerializeField]
        private Graphic mainBodyGraphic;
        [SerializeField]
        private TMP_Text label;
        

        Button button;
        void Awake()
        {
            button = GetComponent<Button>();
        }
        void OnEnable()
        {
            // The listener is added here and removed in OnDisable, so re-enabling never registers
            // it twice.
            button.onClick.AddListener(Clicked);
        }
        void OnDisable()
        {
            button.onClick.RemoveListener(Clicked);
        }

        public void Setup(LevelDescriptor levelDescriptor)
        {
            level = levelDescriptor;
            label.text = level.displayName;
            mainBodyGraphic.color = level.displayColor;
        }

        void Clicked()
        {
            // With no subscribers, a click does nothing.
            OnClick?.Invoke(this);
        }
    }
}
