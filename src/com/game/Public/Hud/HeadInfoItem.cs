using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// A floating number or word over a figure (damage, healing, gains): it rises from its start
    /// for its show time, then goes back to the pool.
    /// </summary>
    public class HeadInfoItem : MonoBehaviour
    {
        private const float RISE = 1f;

        public UILabel label;
        private HeadInfoItemVO data;
        private float shownTime;

        public void SetValue(HeadInfoItemVO value)
        {
            data = value;
            shownTime = 0f;
            label.text = value.value;
            label.fontSize = value.labelSize;
            transform.position = value.startPosition;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (data == null)
            {
                return;
            }
            shownTime += Time.deltaTime;
            transform.position = data.startPosition + Vector3.up * (RISE * shownTime / data.totalShowTime);
            if (shownTime >= data.totalShowTime)
            {
                data = null;
                HeadInfoItemPool.Instance.Recycle(this);
            }
        }
    }
}
