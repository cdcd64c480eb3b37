using UnityEngine;

namespace Com.Game.Module.Mail
{
    /// <summary>
    /// Holds a button off for delayNum seconds after it was used: the button is disabled and its
    /// label counts the seconds down, then the button comes back with its own text.
    /// </summary>
    public class ButtonDelay : MonoBehaviour
    {
        public uint delayNum;
        private float endTime;
        private UILabel label;
        private string text;
        private Button button;

        void Start()
        {
            endTime = Time.time + delayNum;
            button = GetComponent<Button>();
            label = GetComponentInChildren<UILabel>();
            if (label != null)
                text = label.text;
            if (button != null)
                button.isEnabled = false;
        }

        void Update()
        {
            float left = endTime - Time.time;
            if (left > 0)
            {
                if (label != null)
                    label.text = Mathf.CeilToInt(left) + "s";
                return;
            }
            if (label != null)
                label.text = text;
            if (button != null)
                button.isEnabled = true;
            Destroy(this);
        }
    }
}
